/*
 * Both exports load the whole DBF through ReadTable into a DataTable whose columns all hold
 * trimmed text. When asked, the bytes are decoded with a 256-entry TCVN3 table built once at type
 * load. Each row then goes through KiemTra, which rejects rows of another billing period and keys
 * already exported, using one HashSet per call so only the first row with a key is kept. Accepted
 * rows are appended as XML to one StringBuilder and rejected rows to another, with every value
 * escaped by Util.convertSpecialCharacter. The old output and error files are deleted first, and
 * WriteXML recreates each one only if it gained a record.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace GetXMLData
{
    /// <summary>
    /// Reads a billing period's DBF file and writes the customer or invoice XML that the form zips.
    /// </summary>
    public class ParseDBF
    {
        // TCVN3 (ABC) bytes and the Unicode characters they stand for; bytes under 0x80 are ASCII.
        private static readonly byte[] MaTCVN3 = {
            0xA1, 0xA2, 0xA3, 0xA4, 0xA5, 0xA6, 0xA7, 0xA8, 0xA9, 0xAA, 0xAB, 0xAC, 0xAD, 0xAE,
            0xB5, 0xB6, 0xB7, 0xB8, 0xB9, 0xBB, 0xBC, 0xBD, 0xBE, 0xC6, 0xC7, 0xC8, 0xC9, 0xCA, 0xCB,
            0xCC, 0xCE, 0xCF, 0xD0, 0xD1, 0xD2, 0xD3, 0xD4, 0xD5, 0xD6, 0xD7, 0xD8, 0xDC, 0xDD, 0xDE,
            0xDF, 0xE1, 0xE2, 0xE3, 0xE4, 0xE5, 0xE6, 0xE7, 0xE8, 0xE9, 0xEA, 0xEB, 0xEC, 0xED, 0xEE,
            0xEF, 0xF1, 0xF2, 0xF3, 0xF4, 0xF5, 0xF6, 0xF7, 0xF8, 0xF9, 0xFA, 0xFB, 0xFC, 0xFD, 0xFE };
        /// <summary>
        /// The k-th character here belongs to the k-th byte in MaTCVN3, so the two lists must keep
        /// the same order and length. If MaTCVN3 were longer, TaoBangTCVN3 would index past this
        /// string and the type would fail to initialize. MaTCVN3 must also stay declared above
        /// BangTCVN3, because static field initializers run in textual order.
        /// </summary>
        private const string KyTuUnicode = "ĂÂÊÔƠƯĐăâêôơưđàảãáạằẳẵắặầẩẫấậèẻẽéẹềểễếệìỉĩíịòỏõóọồổỗốộờởỡớợùủũúụừửữứựỳỷỹýỵ";
        // The character of each byte, built once from the two lists above.
        private static readonly char[] BangTCVN3 = TaoBangTCVN3();

        /// <summary>
        /// Exports customers keyed by makh. monthYear has no slash, so "112026" matches a ky_cuoc
        /// of "11/2026".
        /// </summary>
        public void ReadDBF_KH(string dbfPath, string outPath, string errPath, bool bTCVN3, string monthYear)
        {
            // Deleting first means that a run which accepts no record leaves no file from an
            // earlier run behind, because WriteXML skips empty builders.
            File.Delete(outPath);
            File.Delete(errPath);
            DataTable dt = ReadTable(dbfPath, bTCVN3);
            StringBuilder sb = new StringBuilder();
            StringBuilder sbErr = new StringBuilder();
            // Shared by every row of this call, so a second row with the same makh becomes a
            // "Trùng khách hàng" error entry.
            HashSet<string> daXuat = new HashSet<string>();
            foreach (DataRow dr in dt.Rows)
            {
                string makh = dr["makh"].ToString();
                string loi = KiemTra(dr, makh, monthYear, daXuat, "Trùng khách hàng");
                if (loi != "")
                {
                    // Error entries carry only the escaped key and the message, and they keep the
                    // order of the rows in the file.
                    sbErr.Append("<Customer><Code>");
                    sbErr.Append(Util.convertSpecialCharacter(makh));
                    sbErr.Append("</Code><ERR>");
                    sbErr.Append(loi);
                    sbErr.Append("</ERR></Customer>");
                    sbErr.AppendLine();
                    continue;
                }
                // The Matb field is written as the customer's Phone.
                sb.Append("<Customer><Name>");
                sb.Append(Util.convertSpecialCharacter(dr["Ten_tt"].ToString()));
                sb.Append("</Name><Code>");
                sb.Append(Util.convertSpecialCharacter(makh));
                sb.Append("</Code><TaxCode>");
                sb.Append(Util.convertSpecialCharacter(dr["ms_thue"].ToString()));
                sb.Append("</TaxCode><Address>");
                sb.Append(Util.convertSpecialCharacter(dr["Diachi_tt"].ToString()));
                sb.Append("</Address><Phone>");
                sb.Append(Util.convertSpecialCharacter(dr["Matb"].ToString()));
                sb.Append("</Phone></Customer>");
                sb.AppendLine();
            }
            WriteXML(outPath, "<Customers>", sb, "</Customers>");
            WriteXML(errPath, "<Customers>", sbErr, "</Customers>");
        }

        /// <summary>
        /// Exports invoices, but only for rows whose Matb appears in arrSChild. Rows outside that
        /// list produce neither an invoice nor an error entry.
        /// </summary>
        public void ReadDBF(string dbfPath, string outPath, string errPath, int loaiHD, bool bTCVN3, string monthYear, string yearMonth, string[] arrSChild)
        {
            File.Delete(outPath);
            File.Delete(errPath);
            DataTable dt = ReadTable(dbfPath, bTCVN3);
            // Blank entries are dropped and the rest are trimmed, so { " 0911 ", "", "0933" }
            // becomes { "0911", "0933" }. ReadTable has already trimmed Matb, so the two sides
            // compare alike.
            HashSet<string> fkeys = new HashSet<string>(arrSChild.Select(s => s.Trim()).Where(s => s != ""));
            StringBuilder sb = new StringBuilder();
            StringBuilder sbErr = new StringBuilder();
            HashSet<string> daXuat = new HashSet<string>();
            foreach (DataRow dr in dt.Rows)
            {
                string key = dr["Matb"].ToString();
                if (!fkeys.Contains(key))
                {
                    continue;
                }
                // The list filter runs first, so a key that is not listed never enters daXuat and
                // is never reported.
                string loi = KiemTra(dr, key, monthYear, daXuat, "Trùng hóa đơn");
                if (loi != "")
                {
                    sbErr.Append("<Inv><key>");
                    sbErr.Append(Util.convertSpecialCharacter(key));
                    sbErr.Append("</key><ERR>");
                    sbErr.Append(loi);
                    sbErr.Append("</ERR></Inv>");
                    sbErr.AppendLine();
                    continue;
                }
                // The key (Matb) is written both as key and as CusPhone.
                sb.Append("<Inv><key>");
                sb.Append(Util.convertSpecialCharacter(key));
                sb.Append("</key><Invoice><CusCode>");
                sb.Append(Util.convertSpecialCharacter(dr["makh"].ToString()));
                sb.Append("</CusCode><CusName>");
                sb.Append(Util.convertSpecialCharacter(dr["Ten_tt"].ToString()));
                sb.Append("</CusName><CusAddress>");
                sb.Append(Util.convertSpecialCharacter(dr["Diachi_tt"].ToString()));
                sb.Append("</CusAddress><CusPhone>");
                sb.Append(Util.convertSpecialCharacter(key));
                sb.Append("</CusPhone><CusTaxCode>");
                sb.Append(Util.convertSpecialCharacter(dr["ms_thue"].ToString()));
                sb.Append("</CusTaxCode><PaymentMethod>");
                sb.Append(Util.convertSpecialCharacter(dr["httt"].ToString()));
                sb.Append("</PaymentMethod><KindOfService>");
                sb.Append(Util.convertSpecialCharacter(dr["khd_tra"].ToString()));
                sb.Append("</KindOfService><Products>");
                // Reads the slots ct1 to ct8. A slot is skipped only when both its name and its
                // amount are empty. With ct2 empty and ct3 holding only "50000", the output has a
                // Product with an empty ProdName and Amount 50000.
                for (int j = 1; j < 9; j++)
                {
                    string nd = dr["ct" + j.ToString() + "_nd"].ToString();
                    string st = dr["ct" + j.ToString() + "_st"].ToString();
                    if (nd != "" || st != "")
                    {
                        sb.Append("<Product><ProdName>");
                        sb.Append(Util.convertSpecialCharacter(nd));
                        sb.Append("</ProdName><ProdUnit></ProdUnit><ProdQuantity></ProdQuantity><ProdPrice></ProdPrice><Amount>");
                        sb.Append(Util.convertSpecialCharacter(st));
                        sb.Append("</Amount></Product>");
                    }
                }
                sb.Append("</Products><Total>");
                sb.Append(Util.convertSpecialCharacter(dr["cuoc"].ToString()));
                // The VAT rate is always written as 10; it is not derived from thue.
                sb.Append("</Total><DiscountAmount></DiscountAmount><VATRate>10</VATRate><VATAmount>");
                sb.Append(Util.convertSpecialCharacter(dr["thue"].ToString()));
                sb.Append("</VATAmount><Amount>");
                sb.Append(Util.convertSpecialCharacter(dr["tongcong"].ToString()));
                sb.Append("</Amount>");
                string t = "";
                long tiencuoc;
                // If tongcong does not parse as a whole number (empty, or something like
                // "165000.50"), AmountInWords stays empty.
                if (long.TryParse(dr["tongcong"].ToString(), out tiencuoc))
                {
                    t = new NumberToLeter().DocTienBangChu(tiencuoc, t);
                }
                sb.Append("<AmountInWords>");
                sb.Append(t);
                sb.Append("</AmountInWords></Invoice></Inv>");
                sb.AppendLine();
            }
            // Only the invoice file carries BillTime; the error file opens with a bare <Invoices>.
            WriteXML(outPath, "<Invoices><BillTime>" + yearMonth + "</BillTime>", sb, "</Invoices>");
            WriteXML(errPath, "<Invoices>", sbErr, "</Invoices>");
        }

        // The error of a record, or "" when it is exported: a wrong period, or a key already exported.
        private string KiemTra(DataRow dr, string key, string monthYear, HashSet<string> daXuat, string loiTrung)
        {
            // "11/2026" becomes "112026". The period is checked before the key, so a row from the
            // wrong period never claims its key.
            if (dr["ky_cuoc"].ToString().Replace("/", "") != monthYear)
            {
                return "Sai kỳ cước";
            }
            // HashSet.Add returns false when the key is already present, so the first row with a
            // key wins and every later one gets loiTrung.
            return daXuat.Add(key) ? "" : loiTrung;
        }

        // Writes the file (UTF-8, no BOM) only when it holds at least one record.
        private void WriteXML(string path, string open, StringBuilder records, string close)
        {
            // Every appended record ends with a line break, so the closing tag starts a new line.
            if (records.Length > 0)
            {
                File.WriteAllText(path, open + records.ToString() + close, new UTF8Encoding(false));
            }
        }

        // Reads every record that is not deleted, each field as trimmed text in a string column.
        private DataTable ReadTable(string dbfPath, bool bTCVN3)
        {
            // The whole file is held in memory. The dBase header stores the record count at offset
            // 4, the header length at 8 and the record length at 10, all little-endian.
            byte[] data = File.ReadAllBytes(dbfPath);
            int recordCount = BitConverter.ToInt32(data, 4);
            int headerLength = BitConverter.ToUInt16(data, 8);
            int recordLength = BitConverter.ToUInt16(data, 10);
            DataTable dt = new DataTable();
            List<int> lengths = new List<int>();
            // Field descriptors are 32 bytes each, starting at offset 32 and ending at the 0x0D
            // byte. The name is the first 11 bytes cut at the first NUL, and the length is the
            // single byte at offset 16. The field type is ignored and every column is a string.
            for (int pos = 32; data[pos] != 0x0D; pos += 32)
            {
                dt.Columns.Add(Encoding.ASCII.GetString(data, pos, 11).Split('\0')[0], typeof(string));
                lengths.Add(data[pos + 16]);
            }
            for (int r = 0; r < recordCount; r++)
            {
                // With 6 fields of 40 bytes, the header is 225 bytes and a record is 241, so
                // record 2 starts at 225 + 2 × 241 = 707.
                int pos = headerLength + r * recordLength;
                if (data[pos] == '*')
                {
                    continue;
                }
                // Steps past the one-byte flag; field values follow back to back in descriptor
                // order.
                pos++;
                DataRow dr = dt.NewRow();
                for (int c = 0; c < lengths.Count; c++)
                {
                    // Trim removes the space padding, so values come back without it. Later
                    // lookups such as dr["makh"] are by name, and a column missing from the file
                    // makes them throw ArgumentException.
                    dr[c] = (bTCVN3 ? ConvertTCVN3(data, pos, lengths[c]) : Encoding.UTF8.GetString(data, pos, lengths[c])).Trim();
                    pos += lengths[c];
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }

        /// <summary>
        /// Maps each byte to exactly one character, so the text has as many characters as the field
        /// has bytes.
        /// </summary>
        private string ConvertTCVN3(byte[] data, int start, int length)
        {
            StringBuilder sb = new StringBuilder(length);
            for (int i = start; i < start + length; i++)
            {
                sb.Append(BangTCVN3[data[i]]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Starts as an identity map, so bytes outside MaTCVN3 stay at the same code point. It then
        /// overwrites each listed byte with its paired character.
        /// </summary>
        private static char[] TaoBangTCVN3()
        {
            char[] bang = new char[256];
            for (int i = 0; i < bang.Length; i++)
            {
                bang[i] = (char)i;
            }
            for (int k = 0; k < MaTCVN3.Length; k++)
            {
                bang[MaTCVN3[k]] = KyTuUnicode[k];
            }
            return bang;
        }
    }
}
