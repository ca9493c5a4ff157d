/*
 * Exposes three Excel worksheet functions in a "Barcode" category that turn a cell value into
 * UPC-E barcode text through BarcodeUPCE. Each function first normalizes its Excel argument with
 * ProcessObject. When that succeeds, a new encoder is built and called, and CheckEncoded turns an
 * empty result into either the encoder's error text (inside the Function Wizard) or #VALUE! (in a
 * cell). COM registration and unregistration are handed to the Add-in Express base class.
 */
using System;
using AddinExpress.MSO;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;
using Alvitia.Barcodes;
namespace BarcodeXLLUPCE {
    /// <summary>
    ///   Represents the Excel XLL add-in class
    /// </summary>
    [ComVisible(true)]
    public class XLLModule : ADXXLLModule {
        private ADXExcelFunctionCategory adxBarcodeCategory;

        private ADXExcelFunctionDescriptor adxExcelUPCEHR;

        private ADXExcelFunctionDescriptor adxExcelUPCEADDON;

        private ADXExcelFunctionDescriptor adxExcelUPCE;

        ///<summary>
        /// Required designer variable.
        ///</summary>
        private global::System.ComponentModel.IContainer components = null;

        public XLLModule() {
            global::System.Windows.Forms.Application.EnableVisualStyles();

            // This line containing the InitializeComponent method call should not be deleted or moved.
            this.InitializeComponent();
        }

        /// <summary>
        /// The category and descriptors are created with the components container, so they are
        /// owned by it and share its lifetime.
        /// </summary>
        private void InitializeComponent() {
        	this.components = new System.ComponentModel.Container();
        	this.adxBarcodeCategory = new AddinExpress.MSO.ADXExcelFunctionCategory(this.components);
        	this.adxExcelUPCE = new AddinExpress.MSO.ADXExcelFunctionDescriptor(this.components);
        	this.adxExcelUPCEHR = new AddinExpress.MSO.ADXExcelFunctionDescriptor(this.components);
        	this.adxExcelUPCEADDON = new AddinExpress.MSO.ADXExcelFunctionDescriptor(this.components);

        	// 
        	// adxBarcodeCategory
        	// 
        	this.adxBarcodeCategory.CategoryName = "Barcode";
        	this.adxBarcodeCategory.FunctionDescriptors.Add(this.adxExcelUPCE);
        	this.adxBarcodeCategory.FunctionDescriptors.Add(this.adxExcelUPCEHR);
        	this.adxBarcodeCategory.FunctionDescriptors.Add(this.adxExcelUPCEADDON);

        	// 
        	// adxExcelUPCE
        	// 
        	this.adxExcelUPCE.Description = "Encode UPCE data";
        	this.adxExcelUPCE.FunctionName = "BCUPCE";

        	// 
        	// adxExcelUPCEHR
        	// 
        	this.adxExcelUPCEHR.Description = "Encode UPCE data with Human Readable";
        	this.adxExcelUPCEHR.FunctionName = "BCUPCEHR";
        	
        	// 
        	// adxExcelUPCEADDON
        	// 
        	this.adxExcelUPCEADDON.Description = "Encode UPCE data with Addon data";
        	this.adxExcelUPCEADDON.FunctionName = "BCUPCEADDON";
        	
        	// 
        	// XLLModule
        	// 
        	this.AddinName = "Barcode UPCE";

       }

        /// <summary>
        /// Retrieves the IContainer instance containing the component(s)
        /// </summary>
        /// <returns>The IContainer instance containing the component(s)</returns>
        public override global::System.ComponentModel.IContainer GetContainer() {
            // The container is created on demand in case the base class asks for it before
            // InitializeComponent has run.
            if (this.components == null) {
                this.components = new System.ComponentModel.Container();
            }
            return this.components;
        }
        [ComRegisterFunction]
        public static void RegisterXLL(Type t) {
            ADXXLLModule.RegisterXLLInternal(t);
        }
        [ComUnregisterFunction]
        public static void UnregisterXLL(Type t) {
            ADXXLLModule.UnregisterXLLInternal(t);
        }
        public static XLLModule CurrentInstance {
            get { return ADXXLLModule.CurrentInstance as XLLModule; }
        }
        public Excel._Application ExcelApp {
            get { return base.HostApplication as Excel._Application; }
        }

        /// <summary>
        /// Returns true only for double, short, string or bool arguments, with sData set to their
        /// ToString text. A two-dimensional array recurses on element [0,0], so a range A1:B2
        /// yields A1's value. In every other case it returns false, and sData holds the value the
        /// caller hands straight back to Excel.
        /// </summary>
        private bool ProcessObject(object arg, bool bInWizard, out object sData) {
            bool ok = false;
            sData = "";
            if (arg is double || arg is short || arg is string || arg is bool) {
                sData = arg.ToString();
                ok = true;
            } else if (arg is Object[,]) {
                return ProcessObject(((Object[,])arg)[0, 0], bInWizard, out sData);
            } else if (arg is System.Reflection.Missing) {
                if (bInWizard) sData = "Missing";
                else sData = ADXExcelError.xlErrorNull;
            } else if (arg == null) {
                if (bInWizard) sData = "Null";
                else sData = ADXExcelError.xlErrorNull;
            } else if (arg is ADXExcelRef) {
                // References give the text "ERROR" in the wizard and an empty string in a cell,
                // and both still count as rejected.
                sData = bInWizard ? "ERROR" : "";
            }
            return ok;
        }

        private object CheckEncoded(string sEncoded, string sError) {
            // An empty encoding is taken to mean failure.
            if (sEncoded == "") {
                // In the wizard, the encoder's error message shows in the preview instead of a
                // bare error code.
                if (CurrentInstance.IsInFunctionWizard) return sError;
                else return ADXExcelError.xlErrorValue;
            }
            return sEncoded;
        }

        /// <summary>
        /// Implementation of the ADXExcelFunctionCategory.FunctionDescriptors list.
        /// </summary>
        internal static class XLLContainer {
            internal static XLLModule Module {
                get { return ADXXLLModule.CurrentInstance as XLLModule; }
            }

            public static object BCUPCE(object data) {
		        object value;
		        string  result;
		        
		        // A rejected argument's placeholder becomes the cell result, and no encoder is
		        // created.
		        if (!CurrentInstance.ProcessObject(data, CurrentInstance.IsInFunctionWizard, out value)) return value;
		        BarcodeUPCE bc = new BarcodeUPCE();

		        // A fresh encoder per call means getLastError reports only this call's failure.
		        result = bc.UPCE(value.ToString());
		
                return CurrentInstance.CheckEncoded(result, bc.getLastError());
            }

            public static object BCUPCEHR(object data) {
		        object value;
		        string  result;
		        
		        if (!CurrentInstance.ProcessObject(data, CurrentInstance.IsInFunctionWizard, out value)) return value;
		        BarcodeUPCE bc = new BarcodeUPCE();
		
		        result = bc.UPCEHR(value.ToString());
		
                return CurrentInstance.CheckEncoded(result, bc.getLastError());
            }
            
            public static object BCUPCEADDON(object data, object dataAddon) {
		        object value;
		        object addon;
		        string  result;
		        
		        if (!CurrentInstance.ProcessObject(data, CurrentInstance.IsInFunctionWizard, out value)) return value;
		        // The add-on is optional: any argument ProcessObject rejects, including a missing
		        // one, becomes empty text, and encoding goes ahead.
		        if (!CurrentInstance.ProcessObject(dataAddon, CurrentInstance.IsInFunctionWizard, out addon))
		        addon = "";
		        	
		        BarcodeUPCE bc = new BarcodeUPCE();
		
		        result = bc.UPCEADDON(value.ToString(), addon.ToString());
		
                return CurrentInstance.CheckEncoded(result, bc.getLastError());
            }
        }
    }
}
