/*
 * Publishes the PortfolioMaestro application's user activity and its exceptions as EventSource
 * events. Most public wrappers marked NonEvent return early unless IsEnabledRTA passes. They then
 * call a private event method with a fixed event type, an action string from ActionSubtype and,
 * for object events, one or two strings from PortfolioMaestroObjectType. Each event method hands
 * its parameters, unchanged and in order, to WriteEvent under the id declared in its Event
 * attribute, and the attribute's Message template does the formatting. Exceptions take a separate
 * path and are unpacked into five strings written as event 3.
 */
using System;
using Microsoft.Diagnostics.Tracing;
using QuadaRo.SemanticLogging.Platform.Data;

#region NameSpace Declarations Using statements
using System.Linq;
#endregion

namespace QuadaRo.SemanticLogging.Platform
{
    /// <summary>
    /// Listeners subscribe to this provider by this name, and EventSource also derives the
    /// provider's GUID from it. Renaming the source therefore detaches every existing session and
    /// any tool configured with the old name.
    /// </summary>
    [EventSource(Name = "QuadaRo-Platform-PortfolioMaestro")]
    public sealed class PortfolioMaestroEventSource : BaseEventSource<PortfolioMaestroEventSource>
    {
        #region Constants
            /// <summary>
            /// Stamped as the Version of each RTA event (ids 1, 2 and 4 through 12). Event 3 sets
            /// no Version. Consumers that decode by manifest see this number alongside each event's
            /// payload layout.
            /// </summary>
            private const int EventManifestVersion = 12;
        #endregion
        /// <summary>
        /// Each keyword is a distinct bit, so they combine with OR. Every RTA event below is tagged
        /// RTAEvent | Application, which is 0x0001 | 0x0002 = 0x0003. Exception reuses the
        /// ExceptionMask value that comes from the base class rather than a bit defined here.
        /// </summary>
        public class Keywords          // This is a bitvector
        {
            /// <summary>
            /// This is the bit IsEnabledRTA asks for, so a session must enable it before any
            /// checked wrapper writes anything.
            /// </summary>
            public const EventKeywords RTAEvent = (EventKeywords)0x0001;
            public const EventKeywords Application = (EventKeywords)0x0002; //Automated activity events
            public const EventKeywords Database = (EventKeywords)0x0004;  //Storage related activity events
            public const EventKeywords Data = (EventKeywords)0x0008; //Data access related events
            public const EventKeywords UI = (EventKeywords)0x0010;
            //Specific Event Types
            public const EventKeywords Exception = ExceptionMask;
        }

        /// <summary>
        /// Task ids are constants cast to EventTask; no Event attribute in this class sets a Task,
        /// so they do not appear in these events.
        /// </summary>
        public class Tasks
        {
            public const EventTask DumpMessage = (EventTask)1;
            public const EventTask Tracing = (EventTask)2;     //WindowTracing, Legacy usage
        }

        public class Opcodes
        {
            /// <summary>
            /// Opcode 0x10 is 16, clear of the predefined EventOpcode values such as Info (0),
            /// Start (1) and Stop (2).
            /// </summary>
            public const EventOpcode Failure = (EventOpcode)(0x10);
        };

        #region action subtypes for Logging along with object types and event ids
        /// <summary>
        /// These strings become the ActionType payload field ({1} in most messages). The string
        /// value, not the constant's name, is what gets logged: StrategyGroupIntevalChanged writes
        /// "StrategyGroupIntervalChanged".
        /// </summary>
        private static class ActionSubtype
        {
            public const string ObjectCreated = "ObjectCreated";
            public const string ObjectDestroyed = "ObjectDestroyed";
            public const string PropertyChanged = "PropertyChanged";
            public const string PropertyAdded = "PropertyAdded";
            public const string PropertyRemoved = "PropertyRemoved";
            public const string Print = "Print";
            public const string PrintPreview = "PrintPreview";
            public const string Export = "Export";
            public const string ExportPDF = "ExportPDF";
            public const string ManageCustomInstrumentList = "ManageCustomInstrumentList";
            public const string Help = "Help";
            public const string StartTDE = "StartTDE";
            public const string BacktestStarted = "BacktestStarted";
            public const string BacktestFinished = "BacktestFinished";
            public const string ViewActivated = "ViewActivated";
            public const string ObjectSavedAs = "ObjectSavedAs";
            public const string ObjectImported = "ObjectImported";
            public const string StrategyGroupIntevalChanged = "StrategyGroupIntervalChanged";
            public const string MoneyManagementStrategySet = "MoneyManagementStrategySet";
            public const string RankingStrategySet = "RankingStrategySet";
        }
        #endregion
        #region class for the Portfolio object type and money management and ranking strategies
        /// <summary>
        /// These strings fill the ObjectType field. Property events also use them as the
        /// PropertyName field: Currency, Constraint, PortfolioStop, Strategy, InstrumentList,
        /// AssetClass, DataSeries, MoneyManagementStrategy and RankingStrategy name the attribute,
        /// while Portfolio or StrategyGroup names its owner.
        /// </summary>
        private static class PortfolioMaestroObjectType
        {
            public const string Portfolio = "Portfolio";
            public const string StrategyGroup = "StrategyGroup";
            public const string InstrumentList = "InstrumentList";
            public const string PortfolioStop = "PortfolioStop";
            public const string Constraint = "Constraint";
            public const string Strategy = "Strategy";
            public const string Currency = "Currency";
            public const string AssetClass = "AssetClass";
            public const string DataSeries = "DataSeries";
            public const string MoneyManagementStrategy = "MoneyManagementStrategy";
            public const string RankingStrategy = "RankingStrategy";
            public const string Property = "Property";
        }
        #endregion

        /// <summary>
        /// The PortfolioMaestro TDE is defined as an event source, the name of the source {QuadaRo-Platform-PortfolioMaestro}
        /// is assigned as an event provider in the manifest
        /// </summary>
        private PortfolioMaestroEventSource() { } //make it a singleton

        #region IsEnabled Methods.  
                                // Test before calling any of the RTA event methods.  
        public bool IsEnabledRTA()
        {
            // This checks Informational level, the RTAEvent keyword and the Analytic channel. The
            // events themselves are declared on the Analytic channel at Informational or Verbose
            // level, and each wrapper checks this before building its payload.
            return base.IsEnabled(EventLevel.Informational, Keywords.RTAEvent, EventChannel.Analytic);
        }
        #endregion
        #region Specific LoggingNonEvent Methods
        // The NonEvent attribute marks a method as not being an event definition method.  
        // Each of these methods calls an event method, which in turn calls WriteEvent().
        #region Window Load/Unload.  
            [NonEvent]
            public void WindowCreated(int ID, string Caption, int PositionTop, int PositionLeft, int Width, int Height)
            {
                // Both window wrappers write event 1 with the same geometry fields; only the
                // EventType value distinguishes creation from destruction.
                if (!IsEnabledRTA()) { return; }
                // The RTAWindowEvents value is cast to int because the event method's EventType
                // parameter, and so the manifest field, is an integer.
                RTATraceWindowEvent((int)RTAWindowEvents.WINDOW_CREATED, ID, Caption, PositionTop, PositionLeft, Width, Height);
            }

            [NonEvent]
            public void WindowDestroyed(int ID, string Caption, int PositionTop, int PositionLeft, int Width, int Height)
            {
                if (!IsEnabledRTA()) { return; }
                RTATraceWindowEvent((int)RTAWindowEvents.WINDOW_DESTROYED, ID, Caption, PositionTop, PositionLeft, Width, Height);
            }
        #endregion
        
        #region Document activity management
            /// <summary>
            /// The four document wrappers all write event 2 and differ only by the ActionType
            /// string. PrintPreview("Q3 Report") renders as "Document Action PrintPreview requested
            /// for Q3 Report".
            /// </summary>
            [NonEvent]
            public void PrintPreview(string DocumentTitle)
            {
                if (!IsEnabledRTA()) { return; }
                RTADocumentAction(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.PrintPreview, DocumentTitle);
            }
            [NonEvent]
            public void PrintDocument(string DocumentTitle)
            {
                if (!IsEnabledRTA()) { return; }
                RTADocumentAction(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.Print, DocumentTitle);
            }
            [NonEvent]
            public void ExportDocument(string DocumentTitle)
            {
                if (!IsEnabledRTA()) { return; }
                RTADocumentAction(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.Export, DocumentTitle);
            }
            [NonEvent]
            public void ExportPDFDocument(string DocumentTitle)
            {
                if (!IsEnabledRTA()) { return; }
                RTADocumentAction(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.ExportPDF, DocumentTitle);
            }
            /// <summary>
            /// ManageCustomInstrumentList, Help and StartTDE carry no object data. They write event
            /// 4 with just the event type and the action string.
            /// </summary>
            [NonEvent]
            public void ManageCustomInstrumentList()
            {
                if (!IsEnabledRTA()) { return; }
                RTAGenericAction(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.ManageCustomInstrumentList);
            }
            [NonEvent]
            public void Help()
            {
                if (!IsEnabledRTA()) { return; }
                RTAGenericAction(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.Help);
            }
        #endregion
        
        #region Portfolio object action management
            #region Portfolio Creation/Deletion
                /// <summary>
                /// Portfolio create, delete, save-as and import all write event 5. The portfolio
                /// wrappers pass string.Empty as ObjectClass, so the payload keeps all six fields.
                /// </summary>
                [NonEvent]
                public void PortfolioCreated(int ObjectID, string ObjectName)
                {
                    if (!IsEnabledRTA()) { return; }
                    RTABaseObjectAction(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.ObjectCreated,
                        ObjectID, ObjectName, PortfolioMaestroEventSource.PortfolioMaestroObjectType.Portfolio, string.Empty);
                }
                [NonEvent]
                public void PortfolioDeleted(int ObjectID, string ObjectName)
                {
                    if (!IsEnabledRTA()) { return; }
                    RTABaseObjectAction(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.ObjectDestroyed,
                        ObjectID, ObjectName, PortfolioMaestroEventSource.PortfolioMaestroObjectType.Portfolio, string.Empty);
                }
            #endregion
            #region StrategyGroup Creation/Deletion
                /// <summary>
                /// Unlike the portfolio wrappers, the caller's ObjectClass fills the sixth field of
                /// event 5.
                /// </summary>
                [NonEvent]
                public void StrategyGroupCreated(int ObjectID, string ObjectName, string ObjectClass)
                {
                    if (!IsEnabledRTA()) { return; }
                    RTABaseObjectAction(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.ObjectCreated, ObjectID, ObjectName,
                                PortfolioMaestroEventSource.PortfolioMaestroObjectType.StrategyGroup, ObjectClass);
                }
                [NonEvent]
                public void StrategyGroupDeleted(int ObjectID, string ObjectName,string ObjectClass)
                {
                    if (!IsEnabledRTA()) { return; }
                    RTABaseObjectAction(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.ObjectDestroyed,
                        ObjectID, ObjectName, PortfolioMaestroEventSource.PortfolioMaestroObjectType.StrategyGroup, ObjectClass);
                }
                /// <summary>
                /// Writes event 6 with the caller's PropertyName and string.Empty as the old value.
                /// For PropertyName "Interval" and PropertyValue "5", the message reads "Property
                /// Interval changed from  to 5", with nothing between "from" and "to".
                /// </summary>
                [NonEvent]
                public void StrategyGroupProperyChanged(int ObjectID, string ObjectName, string PropertyName, string PropertyValue)
                {
                    if (!IsEnabledRTA()) { return; }
                    RTAObjectPropertyChanged(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.PropertyChanged,
                        ObjectID, ObjectName, PortfolioMaestroEventSource.PortfolioMaestroObjectType.StrategyGroup, PropertyName, string.Empty, PropertyValue);
                }
            #endregion
            #region Currency Change management
                /// <summary>
                /// The property-name field is the fixed string "Currency".
                /// PortfolioCurrencyChanged(7, "Main", "USD", "EUR") renders "... ObjectID 7,
                /// Name=Main, Type=Portfolio, Property Currency changed from USD to EUR".
                /// </summary>
                [NonEvent]
                public void PortfolioCurrencyChanged(int ObjectID, string ObjectName, string OldCurrency, string NewCurrency)
                {
                    if (!IsEnabledRTA()) { return; }
                    RTAObjectPropertyChanged(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.PropertyChanged,
                        ObjectID, ObjectName, PortfolioMaestroEventSource.PortfolioMaestroObjectType.Portfolio,PortfolioMaestroEventSource.PortfolioMaestroObjectType.Currency, 
                        OldCurrency, NewCurrency);
                }
            #endregion
            #region Constraint and Portfolio Stop Attribute management
                /// <summary>
                /// Added and removed constraints both go to event 7. Only ActionType, PropertyAdded
                /// or PropertyRemoved, tells them apart; the attribute name is "Constraint" and
                /// ConstraintName is the value.
                /// </summary>
                [NonEvent]
                public void PortfolioConstraintAdded(int ObjectID, string ObjectName, string ConstraintName)
                {
                    if (!IsEnabledRTA()) { return; }
                    RTAObjectProperty(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.PropertyAdded,
                        ObjectID, ObjectName, PortfolioMaestroEventSource.PortfolioMaestroObjectType.Portfolio,PortfolioMaestroEventSource.PortfolioMaestroObjectType.Constraint,ConstraintName);
                }
                [NonEvent]
                public void PortfolioConstraintRemoved(int ObjectID, string ObjectName, string ConstraintName)
                {
                    if (!IsEnabledRTA()) { return; }
                    RTAObjectProperty(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.PropertyRemoved,
                        ObjectID, ObjectName, PortfolioMaestroEventSource.PortfolioMaestroObjectType.Portfolio,PortfolioMaestroEventSource.PortfolioMaestroObjectType.Constraint,ConstraintName);
                }
                /// <summary>
                /// Same shape as the constraint pair but with attribute "PortfolioStop". The
                /// ConstraintName argument is the value that gets written.
                /// </summary>
                [NonEvent]
                public void PortfolioStopAdded(int ObjectID, string ObjectName, string ConstraintName)
                {
                    if (!IsEnabledRTA()) { return; }
                    RTAObjectProperty(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.PropertyAdded,
                        ObjectID, ObjectName, PortfolioMaestroEventSource.PortfolioMaestroObjectType.Portfolio, PortfolioMaestroEventSource.PortfolioMaestroObjectType.PortfolioStop, ConstraintName);
                }
                [NonEvent]
                public void PortfolioStopRemoved(int ObjectID, string ObjectName, string ConstraintName)
                {
                    if (!IsEnabledRTA()) { return; }
                    RTAObjectProperty(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.PropertyRemoved,
                        ObjectID, ObjectName, PortfolioMaestroEventSource.PortfolioMaestroObjectType.Portfolio, PortfolioMaestroEventSource.PortfolioMaestroObjectType.PortfolioStop, ConstraintName);
                }
            #endregion
            #region StrategyGroup StrategyCollection Attribute management
            /// <summary>
            /// This wrapper and the collection wrappers after it follow the event 7 pattern.
            /// StrategyGroup is the owner type, a fixed type string names the attribute, and the
            /// added or removed item's name is the value.
            /// </summary>
            [NonEvent]
                public void StrategyGroupStrategyAdded(int ObjectID, string ObjectName, string StrategyName)
                {
                    if (!IsEnabledRTA()) { return; }
                    RTAObjectProperty(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.PropertyAdded,
                        ObjectID, ObjectName, PortfolioMaestroEventSource.PortfolioMaestroObjectType.StrategyGroup,PortfolioMaestroEventSource.PortfolioMaestroObjectType.Strategy,StrategyName);
                }
                [NonEvent]
                public void StrategyGroupStrategyRemoved(int ObjectID, string ObjectName, string StrategyName)
                {
                    if (!IsEnabledRTA()) { return; }
                    RTAObjectProperty(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.PropertyRemoved,
                        ObjectID, ObjectName, PortfolioMaestroEventSource.PortfolioMaestroObjectType.StrategyGroup,PortfolioMaestroEventSource.PortfolioMaestroObjectType.Strategy,StrategyName);
                }
            #endregion
            #region StrategyGroup InstrumentList Attribute management
            [NonEvent]
                public void StrategyGroupInstrumentListAdded(int ObjectID, string ObjectName, string InstrumentListName)
                {
                    if (!IsEnabledRTA()) { return; }
                    RTAObjectProperty(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.PropertyAdded,
                        ObjectID, ObjectName, PortfolioMaestroEventSource.PortfolioMaestroObjectType.StrategyGroup, PortfolioMaestroEventSource.PortfolioMaestroObjectType.InstrumentList, InstrumentListName);
                }
                [NonEvent]
                public void StrategyGroupInstrumentListRemoved(int ObjectID, string ObjectName, string InstrumentListName)
                {
                    if (!IsEnabledRTA()) { return; }
                    RTAObjectProperty(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.PropertyRemoved,
                        ObjectID, ObjectName, PortfolioMaestroEventSource.PortfolioMaestroObjectType.StrategyGroup,PortfolioMaestroEventSource.PortfolioMaestroObjectType.InstrumentList,InstrumentListName);
                }
                /// <summary>
                /// An asset class change carries both values, so it uses event 6 rather than event
                /// 7, with "AssetClass" as the property name.
                /// </summary>
                [NonEvent]
                public void StrategyGroupAssetTypeChanged(int ObjectID, string ObjectName, string OldAssetClass, string NewAssetClass)
                {
                    if (!IsEnabledRTA()) { return; }
                    RTAObjectPropertyChanged(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.PropertyChanged,
                        ObjectID, ObjectName, PortfolioMaestroEventSource.PortfolioMaestroObjectType.StrategyGroup,PortfolioMaestroEventSource.PortfolioMaestroObjectType.AssetClass, OldAssetClass, NewAssetClass);
                }
            #endregion
            #region StrategyGroup DataSeries Attribute management
            [NonEvent]
                public void StrategyGroupDataSeriesAdded(int ObjectID, string ObjectName, string DataSeriesName)
                {
                    if (!IsEnabledRTA()) { return; }
                    RTAObjectProperty(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.PropertyAdded,
                        ObjectID, ObjectName, PortfolioMaestroEventSource.PortfolioMaestroObjectType.StrategyGroup,PortfolioMaestroEventSource.PortfolioMaestroObjectType.DataSeries, DataSeriesName);
                }
                [NonEvent]
                public void StrategyGroupDataSeriesRemoved(int ObjectID, string ObjectName, string DataSeriesName)
                {
                    if (!IsEnabledRTA()) { return; }
                    RTAObjectProperty(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.PropertyRemoved,
                        ObjectID, ObjectName, PortfolioMaestroEventSource.PortfolioMaestroObjectType.StrategyGroup, PortfolioMaestroEventSource.PortfolioMaestroObjectType.DataSeries, DataSeriesName);
                }
            #endregion
            #region Money/Ranking Strategy Management
                /// <summary>
                /// Adding or removing a money-management or ranking strategy from a group is
                /// recorded through event 7. Setting the chosen one is recorded through event 12 by
                /// MoneyManagementSet and RankingStrategySet below.
                /// </summary>
                [NonEvent]
                public void StrategyGroupMoneyManagementStrategyAdded(int ObjectID, string ObjectName, string MoneyManagementStrategyName)
                {
                    if (!IsEnabledRTA()) { return; }
                    RTAObjectProperty(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.PropertyAdded,
                        ObjectID, ObjectName, PortfolioMaestroEventSource.PortfolioMaestroObjectType.StrategyGroup,
                        PortfolioMaestroEventSource.PortfolioMaestroObjectType.MoneyManagementStrategy,MoneyManagementStrategyName);
                }
                [NonEvent]
                public void StrategyGroupMoneyManagementStrategyRemoved(int ObjectID, string ObjectName, string MoneyManagementStrategyName)
                {
                    if (!IsEnabledRTA()) { return; }
                    RTAObjectProperty(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.PropertyRemoved,
                        ObjectID, ObjectName, PortfolioMaestroEventSource.PortfolioMaestroObjectType.StrategyGroup, 
                        PortfolioMaestroEventSource.PortfolioMaestroObjectType.MoneyManagementStrategy, MoneyManagementStrategyName);
                }
                [NonEvent]
                public void StrategyGroupRankingStrategyAdded(int ObjectID, string ObjectName, string RankingStrategyName)
                {
                    if (!IsEnabledRTA()) { return; }
                    RTAObjectProperty(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.PropertyAdded,
                        ObjectID, ObjectName, PortfolioMaestroEventSource.PortfolioMaestroObjectType.StrategyGroup, 
                        PortfolioMaestroEventSource.PortfolioMaestroObjectType.RankingStrategy, RankingStrategyName);
                }
                [NonEvent]
                public void StrategyGroupRankingStrategyRemoved(int ObjectID, string ObjectName, string RankingStrategyName)
                {
                    if (!IsEnabledRTA()) { return; }
                    RTAObjectProperty(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.PropertyRemoved,
                        ObjectID, ObjectName, PortfolioMaestroEventSource.PortfolioMaestroObjectType.StrategyGroup, 
                        PortfolioMaestroEventSource.PortfolioMaestroObjectType.RankingStrategy, RankingStrategyName);
                }
            #endregion
            #region Start TDE 
                [NonEvent]
                public void StartTDE()
                {
                    if (!IsEnabledRTA()) { return; }
                    RTAGenericAction(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.StartTDE);
                }
            #endregion
            #region Backtesting Execution Management
            /// <summary>
            /// Written with ActionType "BacktestStarted". BacktestID is the only field shared with
            /// the BacktestFinished record, so it is what links the start and end of one run.
            /// </summary>
            [NonEvent]
                public void BacktestExecuted(int BacktestID, int CountSymbols, int CountExcludedSymbols, int CountChartingSymbols,
                    int StrategyGroupCount, int BacktestingRangeDays, long CountIterations, long InitialCapital, string Currency, string AnalysisType, string MoneyManagementStrategies, string RankingStrategies)
                { 
                    if (!IsEnabledRTA()) { return; }
                    // The twelve caller values are forwarded in order after event type and action.
                    // Event 8's message prints InitialCapital and Currency side by side as {9}
                    // {10}, for example "InitialCapital 100000 USD".
                    RTABacktestExecuted(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.BacktestStarted,
                        BacktestID, CountSymbols, CountExcludedSymbols, CountChartingSymbols, StrategyGroupCount, BacktestingRangeDays, CountIterations, InitialCapital,
                        Currency,AnalysisType, MoneyManagementStrategies, RankingStrategies);
                }
                /// <summary>
                /// Duration is a caller-supplied count of seconds, passed as a long; BacktestStatus
                /// is free text shown as the exit status.
                /// </summary>
                [NonEvent]
                public void BacktestFinished(int BacktestID, long BacktestDurationSecs, string BacktestStatus)
                {
                    if (!IsEnabledRTA()) { return; }
                    RTABacktestFinished(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.BacktestFinished,
                        BacktestID, BacktestDurationSecs, BacktestStatus);
                }
            #endregion
            #region View activated Management
                /// <summary>
                /// Event 10's message prints only View ({2}); EventType and ActionType are still
                /// part of the payload.
                /// </summary>
                [NonEvent]
                public void ViewActivated(string View)
                {
                    if (!IsEnabledRTA()) { return; }
                    RTAViewActivated(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.ViewActivated, View);
                }
            #endregion
            #region SaveAs or Import - unexpected file system updates
                /// <summary>
                /// Save-as records the new name in the ObjectName field under the existing id, so
                /// the event does not carry the previous name.
                /// </summary>
                [NonEvent]
                public void PortfolioSaveAs(int PortfolioID, string NewName)
                {
                    if (!IsEnabledRTA()) { return; }
                    RTABaseObjectAction(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.ObjectSavedAs,
                        PortfolioID, NewName, PortfolioMaestroEventSource.PortfolioMaestroObjectType.Portfolio, string.Empty);
                }
                [NonEvent]
                public void StrategyGroupSaveAs(int StrategyGroupID, string NewName)
                {
                    if (!IsEnabledRTA()) { return; }
                    RTABaseObjectAction(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.ObjectSavedAs,
                        StrategyGroupID, NewName, PortfolioMaestroEventSource.PortfolioMaestroObjectType.StrategyGroup, string.Empty);
                }
                [NonEvent]
                public void PortfolioImported(int PortfolioID, string PortfolioName)
                {
                    if (!IsEnabledRTA()) { return; }
                    RTABaseObjectAction(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.ObjectImported,
                        PortfolioID, PortfolioName, PortfolioMaestroEventSource.PortfolioMaestroObjectType.Portfolio, string.Empty);
                }

            #endregion
            #region StratetegyGroup change interval
            /// <summary>
            /// This wrapper and the two below call their event method without testing IsEnabledRTA.
            /// Their arguments are therefore prepared even when no session listens, and WriteEvent
            /// alone decides whether anything is recorded.
            /// </summary>
            [NonEvent]
                public void StrategyGroupIntervalSet(int StrategyGroupID, string Interval, int Minutes, int VolumeType)
                {
                    RTAStrategyGroupIntervalChanged(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.StrategyGroupIntevalChanged, StrategyGroupID, Interval, Minutes, VolumeType);
                }
            #endregion
            #region What MoneyManagement and Ranking strategies were chosen for a StrategyGroup
                /// <summary>
                /// MoneyManagementSet and RankingStrategySet share event 12. Only ActionType,
                /// MoneyManagementStrategySet or RankingStrategySet, tells which kind of strategy
                /// StrategyName is.
                /// </summary>
                [NonEvent]
                public void MoneyManagementSet(int StrategyGroupID, string StrategyGroupName, string MoneyManagementStrategyName)
                {
                    RTAStrategyGroupStrategyApplied(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.MoneyManagementStrategySet, StrategyGroupID, StrategyGroupName, MoneyManagementStrategyName);
                }
                [NonEvent]
                public void RankingStrategySet(int StrategyGroupID, string StrategyGroupName, string RankingStrategyName)
                {
                    RTAStrategyGroupStrategyApplied(RTAConstants.RTAEventType.Action, PortfolioMaestroEventSource.ActionSubtype.RankingStrategySet, StrategyGroupID, StrategyGroupName, RankingStrategyName);
                }
            #endregion
        #endregion
        #endregion

        #region Event methods - each paired with a corresponding IsEnabled method.  For performance, call the IsEnabled method before attempting to log the event.
        #region window tracing
                                                        // Attribute for each event method defines ID, Keywords, and Level
        [Event(1, Message = "PortfolioMaestro - Event Type {0}, WindowID {1}, Caption {2}, Opened at PositionTop = {3}, PositionLeft = {4}, Width={5}, Height={6}",
            Level = EventLevel.Informational, Keywords = Keywords.RTAEvent | Keywords.Application, Channel = EventChannel.Analytic, Version = EventManifestVersion)]

        private void RTATraceWindowEvent(int EventType, int ID, string Caption, int PositionTop, int PositionLeft, int Width, int Height)
        {
            // The id passed to WriteEvent must equal the attribute's id, and the arguments must
            // follow the parameter order, because EventSource builds the manifest from this
            // method's signature. Otherwise the written payload no longer matches its description.
            WriteEvent(1, EventType, ID, Caption, PositionTop, PositionLeft, Width, Height);
        }
        #endregion
        #region user activity management
        /// <summary>
        /// The template omits {0}, so EventType is stored but not shown; {1} is the action string
        /// and {2} the document title.
        /// </summary>
        [Event(2, Message = "PortfolioMaestro - Document Action {1} requested for {2}",
            Level = EventLevel.Verbose, Keywords = Keywords.RTAEvent | Keywords.Application, Channel = EventChannel.Analytic, Version = EventManifestVersion)]
            private void RTADocumentAction(int EventType, string ActionType, string DocumentTitle)
            {
            WriteEvent(2, EventType, ActionType, DocumentTitle);
            }
        /// <summary>
        /// Ids run 1, 2 and then 4, leaving 3 to the Exception event. WriteEvent(int, int, string)
        /// is a dedicated overload, so this call needs no object array.
        /// </summary>
        [Event(4,Message = "PortfolioMaestro - User Action {1} requested",
            Level = EventLevel.Verbose,Keywords = Keywords.RTAEvent | Keywords.Application,Channel = EventChannel.Analytic,Version = EventManifestVersion)]
        private void RTAGenericAction(int EventType, string ActionType)
        {
            WriteEvent(4,EventType, ActionType);
        }
        #endregion
        #region Object activity management
        /// <summary>
        /// Event 5's message shows every field, {0} through {5}, including the object class, which
        /// may be empty.
        /// </summary>
        [Event(5, Message = "ObjectAction of EventType {0} ActionType={1}, ObjectID {2}, ObjectName={3}, ObjectType={4} ObjectClass={5}",
            Level = EventLevel.Verbose, Keywords = Keywords.RTAEvent | Keywords.Application, Channel = EventChannel.Analytic, Version = EventManifestVersion)]
        private void RTABaseObjectAction(int EventType,string ActionType,int ObjectID,string ObjectName,string ObjectType, string ObjectClass)
        {
            WriteEvent(5, EventType, ActionType, ObjectID, ObjectName, ObjectType, ObjectClass);
        }
        /// <summary>
        /// Event 6 has eight fields: EventType, ActionType, ID, ObjectName, ObjectType,
        /// PropertyName, old value and new value. The wrappers supply PropertyName either as a
        /// fixed type string or as the caller's name.
        /// </summary>
        [Event(6,Message = "PortfolioMaestro - Action {1}, ObjectID {2}, Name={3}, Type={4}, Property {5} changed from {6} to {7}",
            Level = EventLevel.Verbose, Keywords = Keywords.RTAEvent | Keywords.Application, Channel = EventChannel.Analytic, Version = EventManifestVersion)]
        private void RTAObjectPropertyChanged(int EventType, string ActionType, int ID, string ObjectName, string ObjectType,string PropertyName,string PropertyValueOld,string PropertyValueNew)
        {
            WriteEvent(6, EventType, ActionType, ID, ObjectName, ObjectType, PropertyName,PropertyValueOld,PropertyValueNew);
        }
        /// <summary>
        /// Event 7 has one value instead of old and new. Whether it was added or removed is carried
        /// only in ActionType, even though the message says "changed to".
        /// </summary>
        [Event(7,Message = "PortoflioMaestro ActionType={1} on ObjectID {2}, Object {3} of type {4}, Attribute {5} changed to {6}",
            Level = EventLevel.Verbose, Keywords = Keywords.RTAEvent | Keywords.Application, Channel = EventChannel.Analytic, Version = EventManifestVersion)]
        private void RTAObjectProperty(int EventType,string ActionType, int ID, string ObjectName, string ObjectType,string PropertyName,string PropertyValue)
        {
            WriteEvent(7,EventType,ActionType,ID,ObjectName,ObjectType,PropertyName,PropertyValue);
        }
        #endregion
        #region Back Test Execution Events
        /// <summary>
        /// The message is joined with + from string literals, which keeps it a compile-time
        /// constant as an attribute argument requires. It covers all fourteen fields except {0}.
        /// </summary>
        [Event(8,Message = "PortoflioMaestro - ActionType {1}, "
                        + " BAcktest {2}, symbol count {3}, excluded {4}, charted = {5}, "
                        + " strategy groups count {6}, backtesting range, days {7}, Iterations {8}, InitialCapital {9} {10}," 
                        + " AnalysisType {11}, MoneyManagementStrategies={12}, RankingStrategies={13}",
        Level = EventLevel.Verbose,Keywords = Keywords.RTAEvent | Keywords.Application,Channel = EventChannel.Analytic,Version = EventManifestVersion)]
        private void RTABacktestExecuted(int EventType, string ActionType,int BacktestID, int CountSymbols, int CountExcludedSymbols, int CountChartingSymbols,
                        int StrategyGroupCount, int BacktestingRangeDays, long CountIterations, long InitialCapital,string Currency,string AnalysisType,
                        string MoneyManagementStrategies, string RankingStrategies)
        {
            // No specialised WriteEvent overload takes this mix of ints, longs and strings. The
            // call goes through the params object[] overload, which allocates an array and boxes
            // the value-type arguments.
            WriteEvent(8, EventType, ActionType, BacktestID, CountSymbols, CountExcludedSymbols, CountChartingSymbols,
                        StrategyGroupCount, BacktestingRangeDays, CountIterations, InitialCapital,Currency,AnalysisType,
                        MoneyManagementStrategies,RankingStrategies);
        }
        /// <summary>
        /// Event 9's {3} is the long duration in seconds and {4} the caller's status text.
        /// </summary>
        [Event(9,Message = "PortfolioMaestro - ActionType {1}, BacktestID {2} finished in {3} seconds, exit status = {4}",
            Level = EventLevel.Verbose,Keywords = Keywords.RTAEvent | Keywords.Application,Channel = EventChannel.Analytic,Version = EventManifestVersion)]
        private void RTABacktestFinished(int EventType, string ActionType, int BacktestID, long BacktestDurationSecs, string BacktestStatus)
        {
            WriteEvent(9,EventType, ActionType,BacktestID,BacktestDurationSecs,BacktestStatus);
        }
        #endregion
        #region View Activated
        [Event(10, Message = "PortfolioMaestro - View activated {2}", 
            Level = EventLevel.Verbose, Keywords = Keywords.RTAEvent | Keywords.Application, Channel = EventChannel.Analytic, Version = EventManifestVersion)]
            private void RTAViewActivated(int EventType,string ActionType, string View)
        {
            WriteEvent(10,EventType,ActionType,View);
        }
        #endregion
        #region StrategyGroup Interval change
        /// <summary>
        /// Interval is the caller's text, while Minutes and VolumeType are written as plain ints;
        /// the message omits {0} and {1}.
        /// </summary>
        [Event(11,Message = "StrategyGroup Interval Changed -  GroupID = {2}, Interval={3}, Minutes={4}, VolumeType={5}",
            Level = EventLevel.Verbose,Keywords = Keywords.RTAEvent | Keywords.Application,Channel = EventChannel.Analytic,Version = EventManifestVersion)]
        private void RTAStrategyGroupIntervalChanged(int EventType, string ActionType,int StrategyGroupID, string Interval,int Minutes, int VolumeType)
        {WriteEvent(11,EventType,ActionType,StrategyGroupID,Interval,Minutes,VolumeType);}
        #endregion
        #region Money Management and Ranking Strategy applied to a StrategyGroup
        /// <summary>
        /// Unlike the other event methods this one is public, so code outside the class can write
        /// event 12 directly with any EventType and ActionType.
        /// </summary>
        [Event(12,Message = "StrategyGroup Major Strategy Applied - ActionType={1}, GroupID = {2},StrategyGroupName={3}, StrategyName={4}",
            Level = EventLevel.Verbose,Keywords = Keywords.RTAEvent | Keywords.Application,Channel = EventChannel.Analytic,Version = EventManifestVersion)]
        public void RTAStrategyGroupStrategyApplied(int EventType,string ActionType,int StrategyGroupID, string StrategyGroupName, string StrategyName)
        { WriteEvent(12, EventType,ActionType,StrategyGroupID, StrategyGroupName, StrategyName); }
        #endregion
        #endregion

        #region Exception Logging

        /// <summary>
        /// This wrapper's filter differs from IsEnabledRTA. It checks Error level, the Exception |
        /// Application keywords and the Admin channel, so exception logging and RTA tracing are
        /// enabled separately.
        /// </summary>
        [NonEvent]
        public void Exception(Exception e)
        {
            if (!IsEnabled(EventLevel.Error, PortfolioMaestroEventSource.Keywords.Exception | PortfolioMaestroEventSource.Keywords.Application, EventChannel.Admin)) { return; }
            // e.ToString() already contains the type, message and stack trace (and any inner
            // exceptions), so FormattedException repeats them in one string. A null e throws
            // NullReferenceException at GetType once the check has passed.
            Exception(e.GetType().FullName, e.Message, e.StackTrace, e.Source, e.ToString());
        }
        /// <summary>
        /// Event 3 is given explicitly, the id passed to WriteEvent, which no other method in this
        /// class uses; without it the method would take the next free id, 12.
        /// </summary>
        [Event(3)]
        public void Exception(string ExceptionType, string Message, string StackTrace, string Source, string FormattedException)
        { WriteEvent(3, ExceptionType, Message, StackTrace, Source, FormattedException); }
        #endregion
    }
}
