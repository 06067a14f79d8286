/*
 * Builds small dBase III files in a temporary folder and runs both exports on them, comparing the
 * written XML text exactly. The cases cover the TCVN3 decoding, the filtering by period, by
 * duplicate key and by invoice list, and the removal of stale files. They also check the throw for
 * a missing column. The last test reaches the form's private Compress through reflection to show
 * that a failed write surfaces.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using Xunit;

namespace GetXMLData.Tests
{
    public class ParseDBFTests : IDisposable
    {
        private const int FieldLength = 40;
        private static readonly string[] CustomerFields = { "makh", "Ten_tt", "Diachi_tt", "ms_thue", "Matb", "ky_cuoc" };
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own random folder,
        /// which Dispose deletes with everything in it.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public ParseDBFTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        // Writes a dBase III file of character fields; a record whose first value is "*" is deleted.
        private string WriteDbf(Encoding encoding, string[] fields, params string[][] records)
        {
            // For 6 fields this gives a record length of 1 + 240 = 241 and a header of 32 + 192 +
            // 1 = 225, the terminator included.
            int recordLength = 1 + fields.Length * FieldLength;
            int headerLength = 32 + 32 * fields.Length + 1;
            byte[] data = new byte[headerLength + records.Length * recordLength];
            // Only the version byte, the count and the two lengths are set; the rest of the header
            // stays zero.
            data[0] = 3;
            BitConverter.GetBytes(records.Length).CopyTo(data, 4);
            BitConverter.GetBytes((short)headerLength).CopyTo(data, 8);
            BitConverter.GetBytes((short)recordLength).CopyTo(data, 10);
            for (int f = 0; f < fields.Length; f++)
            {
                Encoding.ASCII.GetBytes(fields[f]).CopyTo(data, 32 + 32 * f);
                data[32 + 32 * f + 11] = (byte)'C';
                data[32 + 32 * f + 16] = FieldLength;
            }
            data[headerLength - 1] = 0x0D;
            for (int r = 0; r < records.Length; r++)
            {
                bool deleted = records[r][0] == "*";
                string[] values = deleted ? records[r].Skip(1).ToArray() : records[r];
                int pos = headerLength + r * recordLength;
                // The flag byte is '*' for a deleted record and a space otherwise. The values
                // after the "*" marker fill the fields.
                data[pos] = (byte)(deleted ? '*' : ' ');
                for (int f = 0; f < fields.Length; f++)
                {
                    encoding.GetBytes(values[f].PadRight(FieldLength)).CopyTo(data, pos + 1 + f * FieldLength);
                }
            }
            string path = Path.Combine(dir, "data.dbf");
            File.WriteAllBytes(path, data);
            return path;
        }

        private string Out(string name)
        {
            return Path.Combine(dir, name);
        }

        [Fact]
        public void CustomerExportWritesGoodRecordsAndRejectsWrongPeriodAndDuplicate()
        {
            // Latin-1 writes each of these code points as the single byte of the same value, so
            // the fields hold raw TCVN3 bytes that the export, with bTCVN3 true, must turn into
            // the expected Vietnamese text.
            string dbf = WriteDbf(Encoding.GetEncoding("iso-8859-1"), CustomerFields,
                new[] { "KH01", "Nguy\u00D4n V\u00A8n A", "12 L\u00AA L\u00EEi", "0101", "0912", "11/2026" },
                new[] { "KH02", "B", "HN", "", "0913", "10/2026" },
                new[] { "*", "KH03", "Deleted", "HN", "", "0914", "11/2026" },
                new[] { "KH01", "Again", "HN", "", "0915", "11/2026" });

            // KH02 has the wrong period, KH03 is deleted and must appear in neither file, and the
            // second KH01 is a duplicate.
            new ParseDBF().ReadDBF_KH(dbf, Out("cus.xml"), Out("cus_err.xml"), true, "112026");

            Assert.Equal("<Customers><Customer><Name>Nguyễn Văn A</Name><Code>KH01</Code><TaxCode>0101</TaxCode>"
                + "<Address>12 Lê Lợi</Address><Phone>0912</Phone></Customer>" + Environment.NewLine + "</Customers>",
                File.ReadAllText(Out("cus.xml"), Encoding.UTF8));
            Assert.Equal("<Customers><Customer><Code>KH02</Code><ERR>Sai kỳ cước</ERR></Customer>" + Environment.NewLine
                + "<Customer><Code>KH01</Code><ERR>Trùng khách hàng</ERR></Customer>" + Environment.NewLine + "</Customers>",
                File.ReadAllText(Out("cus_err.xml"), Encoding.UTF8));
        }

        [Fact]
        public void InvoiceExportKeepsFkeyRecordsWithProductsAndAmountInWords()
        {
            string[] fields = new[] { "Matb", "makh", "Ten_tt", "Diachi_tt", "ms_thue", "httt", "khd_tra" }
                .Concat(Enumerable.Range(1, 8).Select(j => "ct" + j + "_nd"))
                .Concat(Enumerable.Range(1, 8).Select(j => "ct" + j + "_st"))
                .Concat(new[] { "cuoc", "thue", "tongcong", "ky_cuoc" }).ToArray();
            Func<string, string, string[]> invoice = (matb, kyCuoc) => new[] { matb, "KH01", "Trần Thị B", "Hà Nội", "0102", "TM/CK", "Cước viễn thông",
                "Cước thuê bao", "", "", "", "", "", "", "", "100000", "", "50000", "", "", "", "", "",
                "150000", "15000", "165000", kyCuoc };
            // 0922 is not in the list and must appear in neither file. 0933 is listed but from
            // another period, and the second 0911 is a duplicate.
            string dbf = WriteDbf(Encoding.UTF8, fields,
                invoice("0911", "11/2026"), invoice("0922", "11/2026"), invoice("0933", "10/2026"), invoice("0911", "11/2026"));

            // The list entries " 0911 " and "" check the trimming and the dropping of blanks.
            // Passing false reads the fields as UTF-8.
            new ParseDBF().ReadDBF(dbf, Out("hoadon.xml"), Out("hoadon_err.xml"), 1, false, "112026", "202611", new[] { " 0911 ", "", "0933" });

            Assert.Equal("<Invoices><BillTime>202611</BillTime><Inv><key>0911</key><Invoice><CusCode>KH01</CusCode><CusName>Trần Thị B</CusName>"
                + "<CusAddress>Hà Nội</CusAddress><CusPhone>0911</CusPhone><CusTaxCode>0102</CusTaxCode><PaymentMethod>TM/CK</PaymentMethod>"
                + "<KindOfService>Cước viễn thông</KindOfService><Products>"
                + "<Product><ProdName>Cước thuê bao</ProdName><ProdUnit></ProdUnit><ProdQuantity></ProdQuantity><ProdPrice></ProdPrice><Amount>100000</Amount></Product>"
                + "<Product><ProdName></ProdName><ProdUnit></ProdUnit><ProdQuantity></ProdQuantity><ProdPrice></ProdPrice><Amount>50000</Amount></Product>"
                + "</Products><Total>150000</Total><DiscountAmount></DiscountAmount><VATRate>10</VATRate><VATAmount>15000</VATAmount><Amount>165000</Amount>"
                + "<AmountInWords>Một trăm sáu mươi lăm nghìn đồng</AmountInWords></Invoice></Inv>" + Environment.NewLine + "</Invoices>",
                File.ReadAllText(Out("hoadon.xml"), Encoding.UTF8));
            Assert.Equal("<Invoices><Inv><key>0933</key><ERR>Sai kỳ cước</ERR></Inv>" + Environment.NewLine
                + "<Inv><key>0911</key><ERR>Trùng hóa đơn</ERR></Inv>" + Environment.NewLine + "</Invoices>",
                File.ReadAllText(Out("hoadon_err.xml"), Encoding.UTF8));
        }

        [Fact]
        public void ExportRemovesOldFilesAndWritesOnlyFilesThatHoldARecord()
        {
            File.WriteAllText(Out("cus.xml"), "old");
            File.WriteAllText(Out("cus_err.xml"), "old");
            string dbf = WriteDbf(Encoding.UTF8, CustomerFields, new[] { "KH01", "A", "HN", "", "0912", "11/2026" });

            new ParseDBF().ReadDBF_KH(dbf, Out("cus.xml"), Out("cus_err.xml"), false, "112026");
            Assert.False(File.Exists(Out("cus_err.xml")));

            new ParseDBF().ReadDBF_KH(dbf, Out("cus.xml"), Out("cus_err.xml"), false, "122026");
            Assert.False(File.Exists(Out("cus.xml")));
            Assert.True(File.Exists(Out("cus_err.xml")));
        }

        [Fact]
        public void ExportOfDbfWithoutAReadColumnThrows()
        {
            // The file lacks ky_cuoc, so the period check in KiemTra throws.
            string dbf = WriteDbf(Encoding.UTF8, CustomerFields.Take(5).ToArray(), new[] { "KH01", "A", "HN", "", "0912" });

            Assert.Throws<ArgumentException>(() => new ParseDBF().ReadDBF_KH(dbf, Out("cus.xml"), Out("cus_err.xml"), false, "112026"));
        }

        [Fact]
        public void ZipOfExportThatCannotBeWrittenThrows()
        {
            // Creates the form without running its constructor. SuppressFinalize then keeps the
            // finalizer from running on that half-built object.
            var form = (frmGetXMLFromDBF)FormatterServices.GetUninitializedObject(typeof(frmGetXMLFromDBF));
            GC.SuppressFinalize(form);
            MethodInfo compress = typeof(frmGetXMLFromDBF).GetMethod("Compress", BindingFlags.NonPublic | BindingFlags.Instance,
                null, new[] { typeof(Stream), typeof(Stream), typeof(string) }, null);
            var data = new MemoryStream(Encoding.UTF8.GetBytes("<Customers></Customers>"));

            // A full disk: the zip has room for 16 bytes only.
            Assert.Throws<TargetInvocationException>(() => compress.Invoke(form, new object[] { data, new MemoryStream(new byte[16]), "cus.xml" }));
        }
    }
}
