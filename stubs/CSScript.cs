// Stand-in for CS-Script (CSScriptLibrary), which is not served: compiles a script in memory with the
// framework's C# CodeDom provider, referencing the assemblies loaded in the host plus the given ones.
// On errors it throws an exception whose message lists them as "file(line,col) : error CSnnnn: text".
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using Microsoft.CSharp;

namespace CSScriptLibrary
{
    public static class CSScript
    {
        public static Assembly LoadCode(string scriptText, params string[] refAssemblies)
        {
            CompilerParameters parameters = new CompilerParameters();
            parameters.GenerateInMemory = true;
            HashSet<string> names = new HashSet<string>();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (!assembly.IsDynamic && !string.IsNullOrEmpty(assembly.Location) && names.Add(assembly.GetName().Name))
                    parameters.ReferencedAssemblies.Add(assembly.Location);
            }
            parameters.ReferencedAssemblies.AddRange(refAssemblies);

            CompilerResults results;
            using (CSharpCodeProvider provider = new CSharpCodeProvider())
                results = provider.CompileAssemblyFromSource(parameters, scriptText);

            if (results.Errors.HasErrors)
            {
                StringBuilder message = new StringBuilder();
                foreach (CompilerError error in results.Errors)
                {
                    if (!error.IsWarning)
                        message.AppendFormat("{0}({1},{2}) : error {3}: {4}", error.FileName, error.Line, error.Column, error.ErrorNumber, error.ErrorText).AppendLine();
                }
                throw new Exception(message.ToString());
            }
            return results.CompiledAssembly;
        }
    }
}
