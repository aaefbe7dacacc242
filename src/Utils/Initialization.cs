/*
 * Enables Windows visual styles and registers an AssemblyResolve handler. When the runtime cannot
 * find one of four named Office interop assemblies by itself, the handler loads it from the folder
 * that holds the executing assembly.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

namespace Metrics
{
    public class Initialization
    {
        /// <summary>
        /// Static so the static handler can read it; each new Initialization replaces the map and
        /// subscribes the handler once more.
        /// </summary>
        private static Dictionary<string, string> m_assemblies = null;

        public Initialization()
        {
            Application.EnableVisualStyles();

            m_assemblies = new Dictionary<string, string>(4);
            m_assemblies.Add("ExcelApi, Version=1.6.0.0, Culture=neutral, PublicKeyToken=9084b9221296229e", "ExcelApi.dll");
            m_assemblies.Add("NetOffice, Version=1.6.0.0, Culture=neutral, PublicKeyToken=297f57b43ae7c1de", "NetOffice.dll");
            m_assemblies.Add("OfficeApi, Version=1.6.0.0, Culture=neutral, PublicKeyToken=a39beb0835c43c8e", "OfficeApi.dll");
            m_assemblies.Add("VBIDEApi, Version=1.6.0.0, Culture=neutral, PublicKeyToken=931cec8882205047", "VBIDEApi.dll");

            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(AssemblyResolveEventHandler);
        }

        static Assembly AssemblyResolveEventHandler(object sender, ResolveEventArgs args)
        {
            string filename = null;

            // The lookup needs the exact full display name; any other request gets null, which
            // leaves the load to other handlers or lets it fail.
            if (m_assemblies.TryGetValue(args.Name, out filename) && filename != null)
            {
                string codebase = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                return Assembly.LoadFrom(Path.Combine(codebase, filename));
            }
            
            return null;
        }
    }
}
