/*
 * Spells a whole amount in Vietnamese words. DocTienBangChu adds the sign, capital letter and
 * unit. DocSo splits the number into three-digit groups, lowest first, and gives each group its
 * scale word. DocNhom reads each group, including a zero hundreds digit whenever a higher group
 * precedes it.
 */
namespace GetXMLData
{
    public class NumberToLeter
    {
        private static readonly string[] ChuSo = { "không", "một", "hai", "ba", "bốn", "năm", "sáu", "bảy", "tám", "chín" };
        private static readonly string[] DonViNhom = { "", " nghìn", " triệu" };

        /// <summary>
        /// Reads an amount in Vietnamese words, followed by the unit (đồng when empty).
        /// </summary>
        public string DocTienBangChu(long amount, string unit)
        {
            string s = amount < 0 ? "âm " + DocSo(-amount) : DocSo(amount);
            return char.ToUpper(s[0]) + s.Substring(1) + " " + (string.IsNullOrEmpty(unit) ? "đồng" : unit);
        }

        private string DocSo(long so)
        {
            if (so == 0)
            {
                return ChuSo[0];
            }
            string s = "";
            for (int i = 0; so > 0; i++)
            {
                int nhom = (int)(so % 1000);
                so = so / 1000;
                if (nhom > 0)
                {
                    // For example, 1005 first gives group 5, read with a higher group present as
                    // "không trăm linh năm". Then group 1 gets " nghìn", and the two join as "một
                    // nghìn không trăm linh năm".
                    string ten = DocNhom(nhom, so > 0) + DonViNhom[i % 3];
                    // Group index i picks its suffix by i % 3 and adds one " tỷ" per full three
                    // groups, so i = 4 reads " nghìn tỷ".
                    for (int k = 0; k < i / 3; k++)
                    {
                        ten += " tỷ";
                    }
                    s = s == "" ? ten : ten + " " + s;
                }
            }
            return s;
        }

        // Reads one group of three digits; coNhomTruoc: a higher group stands before it.
        private string DocNhom(int nhom, bool coNhomTruoc)
        {
            int tram = nhom / 100;
            int chuc = nhom / 10 % 10;
            int donVi = nhom % 10;
            string s = "";
            if (tram > 0 || coNhomTruoc)
            {
                s = ChuSo[tram] + " trăm";
            }
            if (chuc == 0 && donVi > 0 && s != "")
            {
                s += " linh";
            }
            else if (chuc == 1)
            {
                s += " mười";
            }
            else if (chuc > 1)
            {
                s += " " + ChuSo[chuc] + " mươi";
            }
            // "mốt" replaces "một" only after tens of twenty or more, and "lăm" replaces "năm"
            // after any nonzero tens digit.
            if (donVi == 1 && chuc > 1)
            {
                s += " mốt";
            }
            else if (donVi == 5 && chuc > 0)
            {
                s += " lăm";
            }
            else if (donVi > 0)
            {
                s += " " + ChuSo[donVi];
            }
            return s.Trim();
        }
    }
}
