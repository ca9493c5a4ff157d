// Stand-in for Add-in Express: only the members that BarcodeXLLUPCE uses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Win32;
namespace AddinExpress.MSO {
    /// <summary>
    ///   An Excel XLL add-in
    /// </summary>
    public abstract class ADXXLLModule : Component {
        private const string AddIns = @"Software\Microsoft\Office\Excel\AddIns";

        protected ADXXLLModule() {
            CurrentInstance = this;
        }
        public static ADXXLLModule CurrentInstance { get; private set; }
        public bool IsInFunctionWizard { get; set; }
        public object HostApplication { get; set; }
        public string AddinName { get; set; }
        public abstract IContainer GetContainer();

        public static void RegisterXLLInternal(Type t) {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(AddIns)) key.SetValue(t.FullName, t.Assembly.Location);
        }
        public static void UnregisterXLLInternal(Type t) {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(AddIns)) key.DeleteValue(t.FullName, false);
        }
    }

    /// <summary>
    ///   A category of worksheet functions
    /// </summary>
    public class ADXExcelFunctionCategory : Component {
        public ADXExcelFunctionCategory(IContainer container) {
            container.Add(this);
        }
        public string CategoryName { get; set; }
        public List<ADXExcelFunctionDescriptor> FunctionDescriptors { get; } = new List<ADXExcelFunctionDescriptor>();
    }

    /// <summary>
    ///   A worksheet function of the add-in
    /// </summary>
    public class ADXExcelFunctionDescriptor : Component {
        public ADXExcelFunctionDescriptor(IContainer container) {
            container.Add(this);
        }
        public string FunctionName { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    ///   Excel's #NULL! and #VALUE!
    /// </summary>
    public enum ADXExcelError { xlErrorNull = 0, xlErrorValue = 15 }

    /// <summary>
    ///   A cell reference argument
    /// </summary>
    public class ADXExcelRef { }
}
