// Stand-in for Excel: loads the registered add-ins, lists their functions and calls one of them.
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using AddinExpress.MSO;
using Microsoft.Win32;

/// <summary>
///   Excel's application object, handed to each add-in
/// </summary>
public class Application : Microsoft.Office.Interop.Excel._Application { }

/// <summary>
///   Excel.exe lists the functions; Excel.exe [/wizard] FUNCTION ARG... calls one
/// </summary>
public static class Program {
    public static void Main(string[] args) {
        bool wizard = args.Length > 0 && args[0] == "/wizard";
        if (wizard) args = args.Skip(1).ToArray();
        object result = "#NAME?";
        RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Office\Excel\AddIns");
        foreach (string name in key.GetValueNames()) {
            Type type = Assembly.LoadFrom((string)key.GetValue(name)).GetType(name);
            var module = (ADXXLLModule)Activator.CreateInstance(type);
            module.HostApplication = new Application();
            module.IsInFunctionWizard = wizard;
            if (args.Length == 0) Console.WriteLine(module.AddinName);
            foreach (var category in module.GetContainer().Components.OfType<ADXExcelFunctionCategory>()) {
                if (args.Length == 0) Console.WriteLine("  " + category.CategoryName);
                foreach (var function in category.FunctionDescriptors) {
                    if (args.Length == 0) Console.WriteLine("    " + function.FunctionName + ": " + function.Description);
                    else if (string.Equals(function.FunctionName, args[0], StringComparison.OrdinalIgnoreCase)) {
                        MethodInfo method = type.GetNestedType("XLLContainer", BindingFlags.NonPublic).GetMethod(function.FunctionName);
                        // Not method.Invoke, which takes Missing.Value as "use the default"
                        result = Expression.Lambda<Func<object>>(Expression.Call(method, method.GetParameters().Select((p, i) =>
                            Expression.Constant(i + 1 < args.Length ? Cell(args[i + 1]) : Missing.Value, typeof(object))))).Compile()();
                    }
                }
            }
        }
        if (args.Length > 0) Console.WriteLine(result);
    }

    // As Excel passes a cell: a number as a double, text (in double quotes or not) as a string
    private static object Cell(string arg) {
        double number;
        return double.TryParse(arg, out number) ? number : (object)arg.Trim('"');
    }
}
