// Stand-in for WebActivatorEx (not served): Run calls the marked start methods, and at unload the shutdown ones.
using System;
using System.Linq;
using System.Reflection;

[assembly: System.Web.PreApplicationStartMethod(typeof(WebActivatorEx.PreApplicationStartMethodAttribute), "Run")]

namespace WebActivatorEx
{
    public class PreApplicationStartMethodAttribute : Attribute
    {
        readonly Action method;

        public PreApplicationStartMethodAttribute(Type type, string methodName)
        {
            method = () => type.GetMethod(methodName).Invoke(null, null);
        }

        public static void Run()
        {
            // Reads attributes only from this class's own assembly, whereas WebActivatorEx scans
            // the application's assemblies.
            var marked = typeof(PreApplicationStartMethodAttribute).Assembly.GetCustomAttributes<PreApplicationStartMethodAttribute>();
            foreach (var start in marked.Where(a => !(a is ApplicationShutdownMethodAttribute)))
                start.method();
            AppDomain.CurrentDomain.DomainUnload += (s, e) =>
            {
                foreach (var stop in marked.OfType<ApplicationShutdownMethodAttribute>())
                    stop.method();
            };
        }
    }

    public class ApplicationShutdownMethodAttribute : PreApplicationStartMethodAttribute
    {
        public ApplicationShutdownMethodAttribute(Type type, string methodName) : base(type, methodName) { }
    }
}
