#region Using directives
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using Microsoft.Deployment.WindowsInstaller;
#endregion

namespace LorviTro
{
    public class Form1 : Form
    {
        #region Member Variables

        //Get the .ini file that should be in the same directory as this app.
        private const string Inifile = "LorviTro.ini";
        private readonly IniFile _iniFile;
        private static int LCID = 1033;
        private static bool runQuiet = false;

        private System.ComponentModel.IContainer components;
        private ProgressBar progressBar1;
        private Label lblApplyingUpdate;
        public Button btInstallUpdate;

        //Array of processes that need to be closed during the installation.
        private readonly ArrayList _exesToKill = new ArrayList(4);

        //The name of the log file.
        private readonly string _logName = string.Empty;

        private readonly string _mainTitle = string.Empty;
        private readonly string _vUpdate = string.Empty;
        private readonly string _Update = string.Empty;
        private readonly string _BuildFilter = string.Empty;
        private readonly string _TSVersion = string.Empty;
        private string _activeVersion = string.Empty;
        private bool _logging = true;
        private int _defaultLCID = 1033;
        private string _upgradedFrom = string.Empty;

        #endregion

        #region Constructor

        public Form1(string[] args)
        {
            #region .ini Reading

            //Find the .ini file.
            string path = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var iniFilePath = System.IO.Path.Combine(path, Inifile);
            _iniFile = new IniFile(iniFilePath);

            //Find and read the language.  If its not on the command line check the .ini file for it, if it's
            //in neither default to us-english = 1033
            bool langIdOnCommandLine = false;
            foreach (string arg in args)
            {
                if (arg.Contains(":"))
                {
                    // Only the text between the first and second colon is kept, so "langid:1031"
                    // gives 1031. A value that is not a number makes Convert.ToInt32 throw here.
                    string argName = arg.Split(':')[0];
                    string val = arg.Split(':')[1];

                    if (argName.ToLowerInvariant().Contains("langid"))
                    {
                        LCID = Convert.ToInt32(val);
                        langIdOnCommandLine = true;
                    }
                }

                // Any argument containing "quiet" in any case turns on quiet mode, for example
                // "/Quiet".
                if (arg.ToLower().Contains("quiet"))
                {
                    runQuiet = true;
                }
            }

            if (!langIdOnCommandLine)
            {
                // The .ini language is used only when no langid argument was given, and only a
                // value above zero replaces the default 1033.
                int iniLCID = this._iniFile.GetInt("versioninfo", "langid");
                if (iniLCID > 0)
                {
                    LCID = iniLCID;
                }
            }

            //Load the string resources for the desired LCID.  This happens after the commandline is
            //checked. 
            Strings.LoadStrings(LCID);

            //Set the default thread culture to the value supplied.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(LCID);
            // This runs after LoadStrings. An LCID the system does not know makes CultureInfo
            // throw.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(LCID);
            #endregion

            // The designer sets the button to a fixed English text. It is replaced with
            // Strings.ApplyUpdate right after, because the click handler decides what to do by
            // comparing the button text with the loaded strings.
            this.InitializeComponent();

            //Set the button to the default install string.
            btInstallUpdate.Text = Strings.ApplyUpdate;
            progressBar1.Visible = false;

            #region Processes that need to be shut down.

            // Form1_Load checks these by index 0 to 3, so the list must hold at least four names
            // in this order.
            this._exesToKill.Add("orplat");
            this._exesToKill.Add("tsdev");
            this._exesToKill.Add("tickshel");
            this._exesToKill.Add("wfo");

            #endregion

            //if thats not found.... error and exit.
            if (File.Exists(iniFilePath))
            {
                _vUpdate = this._iniFile.GetString("versioninfo", "buildnumber");
                // The build number must be present and non-empty, or the program exits with -1
                // before the form is shown.
                if (string.IsNullOrEmpty(_vUpdate))
                {
                    MessageBox.Show(string.Format(Strings.MissingBuildNumInFile, Inifile));
                    Environment.Exit(-1);
                }

                this._Update = this._iniFile.GetString("versioninfo", "update");
                this._BuildFilter = this._iniFile.GetString("versioninfo", "buildfilter");
                this._TSVersion = this._iniFile.GetString("versioninfo", "tsversion");
                //Setup the title and log info with the addition of the specific info from the file.
                this._mainTitle = string.Format(Strings.UpdateReleaseCandidate, this._TSVersion, this._Update);
                this._logName = string.Format(Strings.LogFileName, this._TSVersion, this._Update);
            }
            else
            {
                // wasn't found
                MessageBox.Show(string.Format(Strings.MissingINIFile, Inifile));
                Environment.Exit(-1);
            }
        }

        #endregion Constructor

        #region Methods - Util
        private int GetStatus()
        {
            int iMsgBoxResult = 0;

            return iMsgBoxResult;
        }
        #endregion

        #region Methods - Form Events

        private void Form1_Load(object sender, EventArgs e)
        {
            //If it's a quiet install, skip the first window and start updating.
            if (runQuiet)
            {
                // In quiet mode everything in the else branch is skipped: no product, build,
                // partner, locale, running-process or reboot check runs before the patch is
                // applied. PerformClick does nothing before the form is shown, so the click
                // handler is called directly.
                btInstallUpdate_Click(btInstallUpdate, EventArgs.Empty);
            }
            else
            {
                //Put some info on the form for the start.
                StartMessage();

                //Load the app icon from the resource.
                var iconStream = GetType().Assembly.GetManifestResourceStream( "LorviTro.Resources.QuadaRo9.0.ico" );
                if( iconStream != null )
                {
                    Icon = new Icon( iconStream );
                }

                #region Product Install Validation

                //Perform all of the validation steps.

                //Check if the product is installed.
                var baseProductCode = Convert.ToString(Utility.GetPatchTableValue("BASEPRODUCTCODE"));
                var pi = Utility.GetProductInstallation( baseProductCode );
                string msg;
                if (!Utility.IsProductInstalled(pi))
                {
                    //Active version doesnt match the required active version for this .msp
                    msg = string.Format(Strings.ActiveVersion, _TSVersion, _TSVersion);
                    MessageBox.Show(msg);
                    // Exit -4 means the base product is not installed. It shows the same message
                    // as a build-filter mismatch, which exits with -1.
                    Environment.Exit(-4);
                }

                //Check to see if this is the correct version to apply this patch to.
                _activeVersion = Utility.GetCurrentConfiguration();
                // A null configuration fails this check. An empty build filter lets any non-null
                // configuration pass, since every string contains the empty string.
                if (_activeVersion == null || !_activeVersion.Contains(this._BuildFilter))
                {
                    //Active version doesnt match the required active version for this .msp
                    msg = string.Format(Strings.ActiveVersion, _TSVersion, _TSVersion);
                    MessageBox.Show(msg);
                    Environment.Exit(-1);
                }

                //Partner id of the installed msi.
                var msi_pid = Convert.ToInt32(Utility.GetMSIProperty(pi.LocalPackage, "DEFAULT_PARTNERID"));
                //Partner id of the msp to be applied.
                var msp_pid = Convert.ToInt32(Utility.GetPatchTableValue("PARTNERID"));

                //Locale of the msi currently on the machine.
                var msi_lcid = Convert.ToInt32(Utility.GetMSIProperty(pi.LocalPackage, "ProductLanguage"));
                //Locale of the base of the msp.
                var msp_lcid = Utility.ConvertCultureToLCID(Convert.ToString(Utility.GetPatchTableValue("BASEBUILDCULTURE")));

                //Build version for the currently installed msi.
                var msiThisVersion = new Version(Convert.ToString(Utility.GetMSIProperty(pi.LocalPackage, "TS_PROP_THIS_VERSION")));
                //Base build version of the supplied patch file.
                var mspThisVersion = Convert.ToString(Utility.GetPatchTableValue("VERSION"));
                mspThisVersion = mspThisVersion.Substring(0, mspThisVersion.LastIndexOf('.') + 1);
                mspThisVersion += Convert.ToString(Utility.GetPatchTableValue("RTMBUILD"));
                Version mspBaseVersion = new Version(mspThisVersion);
                //Base build paths to show if validation fails.
                string msiPath = Convert.ToString(Utility.GetMSIProperty(pi.LocalPackage, "WixPdbPath"));
                string mspBasePath = Convert.ToString(Utility.GetPatchTableValue("BASEBUILD"));
                string more = string.Format("\r\n\r\nMSIBasePath - {0}\r\n\r\nMSPBasePath - \r\n{1}", msiPath, mspBasePath);

                // Partner is checked first, then locale, then base version. Only the first
                // mismatch is reported, each with its own exit code (-7, -6, -5).
                if (msi_pid == msp_pid)
                {
                    if (msi_lcid == msp_lcid)
                    {
                        if (msiThisVersion != mspBaseVersion)
                        {
                            msg = string.Format("The expected base version is {0} but the currently installed base is {1}\r\n\r\nBuildPaths: {2}", mspBaseVersion.ToString(), msiThisVersion.ToString(), more);
                            MessageBox.Show(msg);
                            Environment.Exit(-5);
                        }
                    }
                    else
                    {
                        msg = string.Format("The expected base LCID is {0} but the currently installed base LCID is {1}\r\n\r\nBuildPaths: {2}", msp_lcid.ToString(), msi_lcid.ToString(), more);
                        MessageBox.Show(msg);
                        Environment.Exit(-6);
                    }
                }
                else
                {
                    msg = string.Format("The expected base PartnerID is {0} but the currently installed base PartnerID is {1}\r\n\r\nBuildPaths: {2}", msp_pid.ToString(), msi_pid.ToString(), more);
                    MessageBox.Show(msg);
                    Environment.Exit(-7);
                }

                #endregion

                #region Close PLATFORM window

                //First find out the default lcid
                this._defaultLCID = Utility.GetDefaultLanguageLCID(this._activeVersion);
                
                //Find out the upgraded from version for the build file to use.
                this._upgradedFrom = Utility.GetUpgradeVersion(this._activeVersion);
                // If any of the four processes is running, the program exits with -2 before
                // anything is installed.
                if (Utility.IsAppRunning(this._exesToKill[0].ToString()))
                {
                    MessageBox.Show(Strings.PlatformRunning);
                    Environment.Exit(-2);
                }

                if (Utility.IsAppRunning(this._exesToKill[1].ToString()))
                {
                    MessageBox.Show(Strings.PlatformRunning);
                    Environment.Exit(-2);
                }

                if (Utility.IsAppRunning(this._exesToKill[2].ToString()))
                {
                    MessageBox.Show(Strings.PlatformRunning);
                    Environment.Exit(-2);
                }

                if (Utility.IsAppRunning(this._exesToKill[3].ToString()))
                {
                    MessageBox.Show(Strings.PlatformRunning);
                    Environment.Exit(-2);
                }
                #endregion

                #region Reboot Checks

                //Finally if there is a reboot pending, exit now so that we don't start the installation.
                if (Utility.RebootRequired())
                {
                    // A pending reboot exits with -3 and shows no message.
                    Environment.Exit(-3);
                }
                #endregion

            }
        }

        #endregion Methods - Form Events

        #region Methods - Installation Logic(high level)

        public void InstallUpdate()
        {
            //Change the message till the patch is complete.
            lblApplyingUpdate.Text = string.Format(Strings.WaitMsg, this._TSVersion, this._logName);

            //Determine correct location for the log file.
            string desktopDir = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            string thisAppDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // The patch must be named Patch.msp and sit in the same folder as this executable.
            string path = Path.Combine(thisAppDir, "Patch.msp");

            string logFile = Path.Combine(desktopDir, _logName);
   
            // Windows Installer shows no UI of its own, so this form is the only progress and
            // result feedback.
            Installer.SetInternalUI(InstallUIOptions.Silent);
            
            //Log the installer messages to the desktop.
            if (this._logging)
            {
                // The log is turned on before ApplyPatch so that the whole patch run is captured.
                // Toggling logging with Ctrl+Alt+L only affects installs started after the toggle.
                Installer.EnableLog(InstallLogModes.Verbose, logFile);
            }

            try
            {
                //Disable the controls while it is patching.
                this.btInstallUpdate.Enabled = false;
                this.ControlBox = false;

                //Update the progress bar to the correct amount.
                this.progressBar1.Style = ProgressBarStyle.Marquee;
                this.progressBar1.Step = 10;

                //Run the installation on its own thread, so that this one keeps the window and the
                //marquee painting; a failure is thrown again here for the handlers below.
                Exception failure = null;
                var patching = new Thread(() =>
                {
                    try { Installer.ApplyPatch(path, "REINSTALLMODE=\"o\" REBOOT=\"ReallySuppress\""); }
                    catch (Exception ex) { failure = ex; }
                });
                patching.Start();
                while (!patching.Join(50))
                {
                    Application.DoEvents();
                }
                if (failure != null)
                {
                    throw failure;
                }
                // This only reports that a restart is needed. Nothing here restarts the machine.
                if (Installer.RebootRequired)
                {
                    MessageBox.Show(Strings.RebootNeeded, Strings.RebootNeededTitle);
                }
            }
            catch (InstallCanceledException)
            {
                //Enbale the buttons and enable closing the form.
                this.btInstallUpdate.Enabled = true;
                this.ControlBox = true;

                // With the text set to Close, the next click closes the form through the click
                // handler.
                btInstallUpdate.Text = Strings.Close;
                lblApplyingUpdate.Text = Strings.UpdateCanceled;
                this.progressBar1.Visible = false;
                return;
            }
            catch (InstallerException)
            {
                //There was a critical error during the install.
                //Enbale the buttons and enable closing the form.
                this.btInstallUpdate.Enabled = true;
                this.ControlBox = true;

                // The error message points the user to the log file named by _logName.
                btInstallUpdate.Text = Strings.Close;
                lblApplyingUpdate.Text = string.Format(Strings.ErrorApplyingUpdate, this._TSVersion, this._logName);
                this.progressBar1.Visible = false;

                return;
            }
            //Enbale the buttons and enable closing the form.
            #region Handling Output
            
            lblApplyingUpdate.Text = string.Format(Strings.Successfull, this._TSVersion, logFile);
            this.btInstallUpdate.Enabled = true;
            this.progressBar1.Visible = false;
            this.ControlBox = true;
            
            btInstallUpdate.Text = Strings.Finish;
            // The button now reads Finish, so in quiet mode this click closes the form; the
            // handler is called directly, as the form may not be shown yet.
            if (runQuiet)
            {
                btInstallUpdate_Click(btInstallUpdate, EventArgs.Empty);
            }
            #endregion
        }

        /// <summary>
        /// Gets the start message string.
        /// </summary>
        private void StartMessage()
        {
            //Start with update release candidate and the version info.
            string value = this._mainTitle;

            //Add in the message about what version this is upgrading from.
            value += string.Format( Strings.StartMessage , this._TSVersion , this._logName );

            //Update the display on the form.
            this.lblApplyingUpdate.Text = value;
        }
        #endregion

        #region Methods - Events
        private void btInstallUpdate_Click(object sender, EventArgs e)
        {
            //Control this click event
            var clickedButton = sender as Button;
            // Only a Button sender is handled. Anything else is ignored.
            if (clickedButton == null)
            {
                return;
            }

            //Prepare the button based on it's state.
            if (clickedButton.Text == Strings.Close)
            {
                //The install is complete and so close the program.
                Close();
                return;
            }

            if (clickedButton.Text == Strings.Finish)
            {
                //The install is complete and so close the program.
                Close();
                return;
            }

            // Any text other than Close, Finish or ApplyUpdate does nothing, so install only
            // starts from the initial state.
            if (clickedButton.Text == Strings.ApplyUpdate)
            {
                //Show and begin updating the progress bar.
                this.progressBar1.Visible = true;
                this.InstallUpdate();
            }
        }

        /// <summary>
        /// Handles the KeyDown event of the Form1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            //Present the ability to close the logging.
            if (e.Control && e.Alt && e.KeyCode == Keys.L)
            {
                this._logging = !this._logging;
                MessageBox.Show(this._logging ? Strings.LoggingIsOn : Strings.LoggingIsOff);
            }

            if (e.Control && e.Alt && e.KeyCode == Keys.I)
            {
                //Present the package info.
                // This shows values read during load validation. If that was skipped, the defaults
                // are shown instead.
                MessageBox.Show(Utility.GetPatchInfo(this._defaultLCID, this._upgradedFrom));
            }
        }
        #endregion Methods - Events

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.progressBar1 = new ProgressBar();
            this.btInstallUpdate = new Button();
            this.lblApplyingUpdate = new Label();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new Point(85, 149);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(297, 23);
            this.progressBar1.TabIndex = 0;
            // 
            // btInstallUpdate
            // 
            this.btInstallUpdate.Location = new Point(192, 179);
            this.btInstallUpdate.Name = "btInstallUpdate";
            this.btInstallUpdate.Size = new Size(97, 23);
            this.btInstallUpdate.TabIndex = 1;
            this.btInstallUpdate.Text = "Apply Update";
            this.btInstallUpdate.UseVisualStyleBackColor = true;
            this.btInstallUpdate.Click += new EventHandler(this.btInstallUpdate_Click);
            // 
            // lblApplyingUpdate
            // 
            this.lblApplyingUpdate.Location = new Point(23, 9);
            this.lblApplyingUpdate.Name = "lblApplyingUpdate";
            this.lblApplyingUpdate.Size = new Size(425, 133);
            this.lblApplyingUpdate.TabIndex = 2;
            this.lblApplyingUpdate.Text = "Applying Update ";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(469, 206);
            this.Controls.Add(this.lblApplyingUpdate);
            this.Controls.Add(this.btInstallUpdate);
            this.Controls.Add(this.progressBar1);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "QuadaRo Update";
            this.Load += new EventHandler(this.Form1_Load);
            this.KeyDown += new KeyEventHandler(this.Form1_KeyDown);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
