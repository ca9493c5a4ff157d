/*
 * Turns 6, 7 or 8 UPC-E digits into the letters a barcode font draws, with an optional 2- or
 * 5-digit add-on. Encode expands the digits to UPC-A only to compute the check digit, which picks
 * each digit's parity. Any failure returns "" and leaves its message in lastError.
 */
using System.Linq;
namespace Alvitia.Barcodes {
    /// <summary>
    ///   Encodes UPC-E data as text for a UPC/EAN barcode font
    /// </summary>
    public class BarcodeUPCE {
        // Parity of the six digits for number system 0, by check digit: E = set B, O = set A
        private static readonly string[] parities = { "EEEOOO", "EEOEOO", "EEOOEO", "EEOOOE", "EOEEOO", "EOOEEO", "EOOOEE", "EOEOEO", "EOEOOE", "EOOEOE" };

        private string lastError = "";

        public string getLastError() => lastError;

        public string UPCE(string data) => Encode(data, false);

        public string UPCEHR(string data) => Encode(data, true);

        public string UPCEADDON(string data, string addon) {
            string upce = UPCE(data);
            // An empty add-on gives the plain UPC-E text, and a failed UPC-E returns "" with
            // Encode's message kept.
            if (upce == "" || addon == "") return upce;
            if (!IsDigits(addon) || addon.Length != 2 && addon.Length != 5) return Fail("The add-on must have 2 or 5 digits");
            // "12" is 12 % 4 = 0, so OO; "52495" weighs 5*3+2*9+4*3+9*9+5*3 = 141, so parities[1]
            // without its first letter, EOEOO.
            string parity = addon.Length == 2 ? new[] { "OO", "OE", "EO", "EE" }[int.Parse(addon) % 4]
                : parities[WeightedSum(addon, 3, 9) % 10].Substring(1);
            return upce + "+" + string.Join("-", Bars(addon, parity, 'E', 'A').ToCharArray());
        }

        private string Encode(string data, bool humanReadable) {
            lastError = "";
            if (!IsDigits(data) || data.Length < 6 || data.Length > 8) return Fail("UPC-E data must have 6, 7 or 8 digits");
            // Six digits mean number system 0.
            if (data.Length == 6) data = "0" + data;
            char system = data[0];
            if (system > '1') return Fail("The number system must be 0 or 1");
            string digits = data.Substring(1, 6);
            // With a last digit of 6, 0123456 expands to 01234500006.
            string upca = system + (digits[5] < '3' ? digits.Substring(0, 2) + digits[5] + "0000" + digits.Substring(2, 3)
                : digits[5] == '3' ? digits.Substring(0, 3) + "00000" + digits.Substring(3, 2)
                : digits[5] == '4' ? digits.Substring(0, 4) + "00000" + digits[4]
                : digits.Substring(0, 5) + "0000" + digits[5]);
            // For 01234500006 the weights 3,1,3,… give 45, so the check digit is (10 - 5) % 10 =
            // 5.
            char check = (char)('0' + (10 - WeightedSum(upca, 3, 1) % 10) % 10);
            if (data.Length == 8 && data[7] != check) return Fail("Wrong check digit, it should be " + check);
            // Number system 1 swaps the sets, so there the O positions use set B.
            string bars = Bars(digits, parities[check - '0'], system == '0' ? 'E' : 'O', humanReadable ? 'a' : 'A');
            return humanReadable ? system + "[" + bars + "]" + check : "[" + bars + "]";
        }

        // Digit n: setA + n, or setA + 10 + n (set B) where the parity is even
        private static string Bars(string digits, string parity, char even, char setA) {
            string bars = "";
            // With parity E under system 0, digit 1 becomes 'A' + 10 + 1 = 'L'.
            for (int i = 0; i < digits.Length; i++) bars += (char)(setA + (parity[i] == even ? 10 : 0) + digits[i] - '0');
            return bars;
        }

        private static int WeightedSum(string digits, int odd, int even) => digits.Select((c, i) => (c - '0') * (i % 2 == 0 ? odd : even)).Sum();

        private static bool IsDigits(string data) => data.All(c => c >= '0' && c <= '9');

        private string Fail(string error) {
            lastError = error;
            return "";
        }
    }
}
