// Stand-in for RegAsm.exe, the .NET Framework's assembly registration tool for COM, which is a
// Windows tool that no machine here has. It writes nothing to any registry: it loads the
// assembly, lists the public classes that COM can see as registered or unregistered, and exits 0.
// An assembly that cannot be loaded gives an error naming the file and exit code 100.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace RegAsm
{
    static class Program
    {
        static int Main(string[] args)
        {
            var unregister = args.Skip(1).Any(a => a.Equals("/unregister", StringComparison.OrdinalIgnoreCase));
            Assembly assembly;
            try
            {
                assembly = Assembly.LoadFrom(args[0]);
            }
            catch (Exception e)
            {
                Console.WriteLine("RegAsm : error : unable to load '{0}': {1}", args[0], e.Message);
                return 100;
            }

            foreach (var type in assembly.GetExportedTypes().Where(t => t.IsClass && IsComVisible(t)))
            {
                Console.WriteLine("{0} {1}", unregister ? "Unregistered" : "Registered", type.FullName);
            }
            Console.WriteLine(unregister ? "Types un-registered successfully" : "Types registered successfully");
            return 0;
        }

        // A type is visible to COM unless ComVisible(false) stands on it, or on the assembly
        // with no ComVisible(true) on the type.
        private static bool IsComVisible(Type type)
        {
            var own = (ComVisibleAttribute)Attribute.GetCustomAttribute(type, typeof(ComVisibleAttribute), false);
            if (own != null)
            {
                return own.Value;
            }
            var assembly = (ComVisibleAttribute)Attribute.GetCustomAttribute(type.Assembly, typeof(ComVisibleAttribute));
            return assembly == null || assembly.Value;
        }
    }
}
