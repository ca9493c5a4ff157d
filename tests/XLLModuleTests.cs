/*
 * Calls the worksheet functions as static methods and checks their encoded text, the listed
 * category, how cell values are taken, and how errors differ inside the function wizard.
 */
using System.Linq;
using System.Reflection;
using AddinExpress.MSO;
using BarcodeXLLUPCE;
using Xunit;
using static BarcodeXLLUPCE.XLLModule.XLLContainer;

/// <summary>
///   The worksheet functions, called as Excel calls them
/// </summary>
public class XLLModuleTests {
    /// <summary>
    /// The base constructor stores each new module as CurrentInstance, so the wizard flag set in a
    /// test applies to the calls that follow.
    /// </summary>
    private readonly XLLModule module = new XLLModule();

    [Fact]
    public void EncodesUPCE() {
        Assert.Equal("[LCDOPG]", BCUPCE("0123456"));
        // System 1 gives check 2, and parity EEOOEO with sets swapped yields BCNOFQ.
        Assert.Equal("[BCNOFQ]", BCUPCE("1123456"));
        // Ends in 1, so expands to 04210000526, whose check digit is the given 4.
        Assert.Equal("[OCPMGB]", BCUPCE("04252614"));
    }

    [Fact]
    public void EncodesHumanReadable() {
        Assert.Equal("0[lcdopg]5", BCUPCEHR("0123456"));
    }

    [Fact]
    public void EncodesAddon() {
        Assert.Equal("[LCDOPG]+B-C", BCUPCEADDON("0123456", "12"));
        Assert.Equal("[LCDOPG]+P-C-O-J-F", BCUPCEADDON("0123456", "52495"));
        Assert.Equal("[LCDOPG]", BCUPCEADDON("0123456", Missing.Value));
    }

    [Fact]
    public void ContainerOffersTheBarcodeCategory() {
        var category = module.GetContainer().Components.OfType<ADXExcelFunctionCategory>().Single();
        Assert.Equal("Barcode", category.CategoryName);
        Assert.Equal(new[] { "BCUPCE", "BCUPCEHR", "BCUPCEADDON" }, category.FunctionDescriptors.Select(f => f.FunctionName));
    }

    [Fact]
    public void TakesCellValues() {
        Assert.Equal("[LCDOPG]", BCUPCE(123456.0));
        // Expects the result of the array's first cell, "0123456".
        Assert.Equal("[LCDOPG]", BCUPCE(new object[,] { { "0123456", "1" } }));
        // A missing argument is #NULL!, but "Missing" inside the wizard.
        Assert.Equal(ADXExcelError.xlErrorNull, BCUPCE(Missing.Value));
        module.IsInFunctionWizard = true;
        Assert.Equal("Missing", BCUPCE(Missing.Value));
    }

    [Theory]
    [InlineData("12345", "")]
    [InlineData("2123456", "")]
    [InlineData("01234564", "")]
    [InlineData("0123456", "123")]
    public void BadInputIsValueErrorOrItsMessageInTheWizard(string data, string addon) {
        // Too few digits, number system 2, a wrong check digit and a 3-digit add-on each give
        // #VALUE!.
        Assert.Equal(ADXExcelError.xlErrorValue, BCUPCEADDON(data, addon));
        module.IsInFunctionWizard = true;
        Assert.NotEmpty((string)BCUPCEADDON(data, addon));
    }
}
