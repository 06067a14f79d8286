/*
 * Exports a chosen DBF file as either customer data or invoice data, depending on the mode kept in
 * labelMenu.Text ("1" or "2"), which the constructor and the two menu handlers set. The user picks
 * the DBF file, in invoice mode also a text file whose lines go to the parser, and enters month
 * and year. btnReadAndSave_Click validates these and has ParseDBF write an XML file and an error
 * XML file under InvZipFiles in the current directory. It then zips each of those files that
 * exists into a time-stamped archive through Compress and deletes the XML. The remaining helpers
 * build invoice XML from a DataTable, or copy and zip streams.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;

namespace GetXMLData
{
    public partial class frmGetXMLFromDBF : Form
    {
        /// <summary>
        /// Starts in customer mode ("1") with the encoding combo on its first entry, which
        /// btnReadAndSave_Click reads as not TCVN3.
        /// </summary>
        public frmGetXMLFromDBF()
        {
            InitializeComponent();
            comboBox2.SelectedIndex = 0;
            labelTitle.Text = "Xuất dữ liệu khách hàng";
            labelMenu.Text = "1";
        }

        /// <summary>
        /// Only stores the chosen path in txtFileName; nothing is read until btnReadAndSave_Click,
        /// which trims the path and checks again that it exists.
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            try
            {
                dlgOpenFile.Filter = "DBF file (*.DBF)|*.DBF";
                dlgOpenFile.Multiselect = false;
                DialogResult result = dlgOpenFile.ShowDialog();
                if (result == DialogResult.OK && dlgOpenFile.CheckFileExists)
                {
                    txtFileName.Text = dlgOpenFile.FileName;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the dialog becomes a fixed message; ex itself is not shown.
                MessageBox.Show("Kiểm tra lại file .DBF");
            }
        }

        /// <summary>
        /// Validates month and year, then runs the export for the current mode. Every exception
        /// thrown inside, from ParseDBF, File.ReadAllLines or the zip streams, ends in the single
        /// catch at the bottom, which shows ex.Message. Files already written by then stay on disk.
        /// </summary>
        private void btnReadAndSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Blank or whitespace-only fields stop here, before any parsing.
                if (string.IsNullOrWhiteSpace(tbYear.Text) || string.IsNullOrWhiteSpace(tbMonth.Text))
                {
                    MessageBox.Show("Nhập chưa đủ thông số");
                    return;
                }
                int month;
                if (!int.TryParse(tbMonth.Text.Trim(), out month))
                {
                    MessageBox.Show("Nhập tháng chưa chính xác");
                    return;
                }
                // Month must be 1 to 12; year only has to be non-negative, so 0 passes.
                if (month < 1 || month > 12)
                {
                    MessageBox.Show("Nhập tháng chưa chính xác");
                    return;
                }

                int year;
                if (!int.TryParse(tbYear.Text.Trim(), out year))
                {
                    MessageBox.Show("Nhập năm chưa chính xác");
                    return;
                }
                if (year < 0)
                {
                    MessageBox.Show("Nhập năm chưa chính xác");
                    return;
                }
                // Zero-padded keys for the parser: month 7 and year 123 give monthYear "070123"
                // and yearMonth "012307". A year above 9999 keeps all its digits, so both strings
                // grow past six characters.
                string monthYear = month.ToString("00") + year.ToString("0000");
                string yearMonth = year.ToString("0000") + month.ToString("00");


                // Fixed value handed to ReadDBF in invoice mode; bTCVN3 is true only when the
                // second combo entry is selected.
                int loaiHD = 1;
                bool bTCVN3 = comboBox2.SelectedIndex == 1;
                // Checked with the trimmed path, the same string that is passed to the parser.
                if (File.Exists(txtFileName.Text.Trim()))
                {
                    // Create Folder 
                    if (!Directory.Exists(Directory.GetCurrentDirectory() + @"\InvZipFiles"))
                    {
                        // InvZipFiles sits under the process's current directory, which need not
                        // be the executable's folder. Every XML and zip path below is built from
                        // the same base.
                        Directory.CreateDirectory(Directory.GetCurrentDirectory() + @"\InvZipFiles");
                    }

                    // Customer mode, set by the constructor and by the customer menu handler.
                    if (labelMenu.Text.Equals("1"))
                    {                        
                        ParseDBF objParse = new ParseDBF();
                        string kh_pathfile = Directory.GetCurrentDirectory() + @"\InvZipFiles\cus.xml";
                        string kh_pathfile_err = Directory.GetCurrentDirectory() + @"\InvZipFiles\cus_err.xml";
                        // The parser gets both output paths. The code below zips whichever of them
                        // exists afterwards, so either, both or neither may be produced.
                        objParse.ReadDBF_KH(txtFileName.Text.Trim(),kh_pathfile,kh_pathfile_err,bTCVN3,monthYear);

                        if (File.Exists(kh_pathfile))
                        {
                            string path_zip = "";
                            using (Stream data = new FileStream(kh_pathfile, FileMode.Open, FileAccess.ReadWrite))
                            {
                                // The archive name is KhachHang_ followed by zero-padded day,
                                // month, four-digit year, an underscore, then hour, minute and
                                // second of the local clock, in the form
                                // KhachHang_DDMMYYYY_HHMMSS.zip. DateTime.Now is read separately
                                // for each part.
                                path_zip = Directory.GetCurrentDirectory() + @"\InvZipFiles\KhachHang_"
                                                       + DateTime.Now.Day.ToString("00") + DateTime.Now.Month.ToString("00") + DateTime.Now.Year.ToString("0000")
                                                       + "_" + DateTime.Now.Hour.ToString("00") + DateTime.Now.Minute.ToString("00") + DateTime.Now.Second.ToString("00")
                                                       + ".zip";
                                // CreateNew throws IOException if that name already exists, for
                                // example when two exports finish within one second; the outer
                                // catch then reports it.
                                Stream zip = new FileStream(path_zip, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.ReadWrite);
                                Compress(data, zip, "cus.xml");
                            }

                            // The delete comes after the using block has closed the read stream,
                            // because an open handle on the file would block removing it.
                            File.Delete(kh_pathfile);
                        }
                        
                        // The error file is handled the same way, under the KhachHang_Loi_ prefix
                        // and the entry name cus_err.xml.
                        if (File.Exists(kh_pathfile_err))
                        {
                            using (Stream data = new FileStream(kh_pathfile_err, FileMode.Open, FileAccess.ReadWrite))
                            {
                                string path_zip_err = Directory.GetCurrentDirectory() + @"\InvZipFiles\KhachHang_Loi_"
                                                       + DateTime.Now.Day.ToString("00") + DateTime.Now.Month.ToString("00") + DateTime.Now.Year.ToString("0000")
                                                       + "_" + DateTime.Now.Hour.ToString("00") + DateTime.Now.Minute.ToString("00") + DateTime.Now.Second.ToString("00")
                                                       + ".zip";
                                Stream zip_err = new FileStream(path_zip_err, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.ReadWrite);
                                Compress(data,zip_err,"cus_err.xml");
                            }

                            File.Delete(kh_pathfile_err);
                        }
                        // Shown whether or not either XML file was produced.
                        MessageBox.Show(@"Đọc dữ liệu thành công");
                    }
                    else if(labelMenu.Text.Equals("2"))
                    {
                        // Lines of the text file chosen through buttonFkey become arrSChild for
                        // ReadDBF. An empty or missing path makes ReadAllLines throw, which lands
                        // in the outer catch before any parsing.
                        string []arrSChild = File.ReadAllLines(textBoxFkey.Text);                        
                        
                        ParseDBF objParse = new ParseDBF();
                        string hd_pathfile = Directory.GetCurrentDirectory() + @"\InvZipFiles\hoadon.xml";
                        string hd_pathfile_err = Directory.GetCurrentDirectory() + @"\InvZipFiles\hoadon_err.xml";
                        // The invoice parse also receives loaiHD and both date keys. As in
                        // customer mode, only files that exist afterwards are zipped, under the
                        // Cuoc_ and Cuoc_Loi_ prefixes with the entries hoadon.xml and
                        // hoadon_err.xml.
                        objParse.ReadDBF(txtFileName.Text.Trim(), hd_pathfile, hd_pathfile_err, loaiHD, bTCVN3, monthYear, yearMonth, arrSChild);

                        if (File.Exists(hd_pathfile))
                        {
                            using (Stream data = new FileStream(hd_pathfile, FileMode.Open, FileAccess.ReadWrite))
                            {
                                string path_zip = Directory.GetCurrentDirectory() + @"\InvZipFiles\Cuoc_"
                                                       + DateTime.Now.Day.ToString("00") + DateTime.Now.Month.ToString("00") + DateTime.Now.Year.ToString("0000")
                                                       + "_" + DateTime.Now.Hour.ToString("00") + DateTime.Now.Minute.ToString("00") + DateTime.Now.Second.ToString("00")
                                                       + ".zip";
                                Stream zip = new FileStream(path_zip, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.ReadWrite);                                
                                Compress(data,zip,"hoadon.xml");
                            }

                            // Runs after the using block has released the file, as in the customer
                            // branch.
                            File.Delete(hd_pathfile);
                        }

                        if (File.Exists(hd_pathfile_err))
                        {
                            using (Stream data = new FileStream(hd_pathfile_err, FileMode.Open, FileAccess.ReadWrite))
                            {
                                string path_zip_err = Directory.GetCurrentDirectory() + @"\InvZipFiles\Cuoc_Loi_"
                                                       + DateTime.Now.Day.ToString("00") + DateTime.Now.Month.ToString("00") + DateTime.Now.Year.ToString("0000")
                                                       + "_" + DateTime.Now.Hour.ToString("00") + DateTime.Now.Minute.ToString("00") + DateTime.Now.Second.ToString("00")
                                                       + ".zip";
                                Stream zip_err = new FileStream(path_zip_err, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.ReadWrite);
                                Compress(data, zip_err, "hoadon_err.xml");
                            }
                            File.Delete(hd_pathfile_err);
                        }
                        MessageBox.Show(@"Đọc dữ liệu thành công");
                    }
                }
                else
                {
                    MessageBox.Show(@"Không tồn tại file DBF này. Hãy chọn lại file.");
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(@"Có lỗi trong quá trình đọc dữ liệu:  " + ex.Message);
            }
        }

        /// <summary>
        /// In-memory variant: zips data as a single entry named hoadon.xml at level 3 on
        /// SharpZipLib's 0–9 scale and returns the archive bytes. Size is set before PutNextEntry
        /// so the entry header carries it.
        /// </summary>
        private byte[] Compress(byte[] data)
        {
            using (var msi = new MemoryStream())
            {
                using (var gs = new ZipOutputStream(msi))
                {
                    gs.SetLevel(3);
                    ZipEntry entry = new ZipEntry("hoadon.xml");
                    entry.DateTime = DateTime.UtcNow;
                    entry.Size = data.Length;
                    gs.PutNextEntry(entry);
                    gs.Write(data, 0, data.Length);
                    gs.Finish();
                    gs.Close();
                }
                // ToArray still works after the inner using has disposed gs, because
                // MemoryStream.ToArray is allowed on a closed stream.
                return msi.ToArray();
            }
        }

        /// <summary>
        /// Zips all of data into outData as one entry named fileName at level 3. It starts from
        /// position 0 wherever the caller left the stream, and rethrows any failure unchanged.
        /// </summary>
        private void Compress(Stream data, Stream outData, string fileName)
        {

            try
            {
                using (ZipOutputStream gs = new ZipOutputStream(outData))
                {
                    gs.SetLevel(3);
                    ZipEntry entry = new ZipEntry(fileName);
                    entry.DateTime = DateTime.UtcNow;

                    gs.PutNextEntry(entry);
                    data.Position = 0;
                    // For a seekable source the buffer is capped by the bytes remaining: a
                    // 3000-byte file gets a 3000-byte buffer, a 20000-byte file gets 8192. An
                    // empty file gives a zero-length buffer, so the first Read returns 0 and the
                    // entry is empty.
                    int bufferSize = data.CanSeek ? (int)Math.Min(data.Length - data.Position, 8 * 1024) : 8 * 1024;
                    byte[] buffer = new byte[bufferSize];
                    int bytesRead = 0;
                    // The do-while also writes the final zero-byte read, which adds nothing to the
                    // entry.
                    do
                    {
                        bytesRead = data.Read(buffer, 0, buffer.Length);
                        gs.Write(buffer, 0, bytesRead);
                    } while (bytesRead != 0);
                    // CloseEntry ends the entry before Close finishes the archive by writing the
                    // zip central directory; an unfinished archive cannot be read back.
                    gs.CloseEntry();
                    gs.Flush();
                    gs.Close();
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Like Compress, but the entry name is fixed to hoadon.xml and the copy uses
        /// Stream.CopyTo, which starts at data's current position rather than resetting it.
        /// Disposing gs finishes the archive.
        /// </summary>
        private void Compress2(Stream data, Stream outData)
        {
            try
            {
                using (ZipOutputStream gs = new ZipOutputStream(outData))
                {
                    gs.SetLevel(3);
                    ZipEntry entry = new ZipEntry("hoadon.xml");
                    entry.DateTime = DateTime.UtcNow;
                    gs.PutNextEntry(entry);
                    data.CopyTo(gs);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Copies input to output in 32 KB chunks until Read returns 0; neither stream is rewound,
        /// flushed or closed.
        /// </summary>
        private void CopyStream(System.IO.Stream input, System.IO.Stream output)
        {
            byte[] buffer = new byte[32768];
            int read;
            while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, read);
            }
        }

        /// <summary>
        /// Writes the rows of dt to outfile as UTF-8 XML under one &lt;Invoices&gt; root, with no
        /// XML declaration. Text is buffered in a StringBuilder and flushed in batches, so the
        /// whole document never has to sit in memory. outfile is left open for the caller.
        /// </summary>
        private void GetStreamXML(DataTable dt, Stream outfile)
        {
            // GetBytes never emits a byte-order mark, so outfile gets raw UTF-8.
            UTF8Encoding encode = new UTF8Encoding();

            try
            {
                StringBuilder sb = new StringBuilder();
                // Reserves 32 Mi characters up front, so the builder rarely has to grow between
                // flushes.
                sb.Capacity = 1024 * 1024 * 32;

                sb.Append("<Invoices>");
                int i = 0;
                foreach (DataRow dr in dt.Rows)
                {
                    i++;
                    // i is counted before the check, so the flush happens before row 10000 is
                    // appended: the root tag and rows 1–9999 go out together, then each further
                    // batch of 10000 rows.
                    if (i % 10000 == 0)
                    {
                        byte[] bytes = encode.GetBytes(sb.ToString());
                        outfile.Write(bytes, 0, bytes.Length);
                        sb.Clear();
                    }
                    sb.Append("<Inv><key>");
                    // Text fields pass through Util.convertSpecialCharacter. CusPhone, CusTaxCode,
                    // Total, VATAmount, Amount and the product amounts are appended without it.
                    sb.Append(Util.convertSpecialCharacter(dr["Matb"].ToString().Trim()));
                    sb.Append("</key><Invoice><CusCode>");
                    sb.Append(Util.convertSpecialCharacter(dr["makh"].ToString().Trim()));
                    sb.Append("</CusCode><CusName>");
                    sb.Append(Util.convertSpecialCharacter(dr["Ten_tt"].ToString().Trim()));
                    sb.Append("</CusName><CusAddress>");
                    sb.Append(Util.convertSpecialCharacter(dr["Diachi_tt"].ToString().Trim()));
                    sb.Append("</CusAddress>");

                    sb.Append("<CusPhone>");
                    // CusPhone repeats Matb, the same column used for key.
                    sb.Append(dr["Matb"].ToString().Trim());
                    sb.Append("</CusPhone>");

                    sb.Append("<CusTaxCode>");
                    sb.Append(dr["ms_thue"].ToString().Trim());
                    sb.Append("</CusTaxCode>");

                    sb.Append("<PaymentMethod>");
                    sb.Append(Util.convertSpecialCharacter(dr["httt"].ToString().Trim()));
                    sb.Append("</PaymentMethod><KindOfService>");
                    sb.Append(Util.convertSpecialCharacter(dr["khd_tra"].ToString().Trim()));
                    sb.Append("</KindOfService><Products>");

                    // Up to eight product slots, columns ct1_nd/ct1_st through ct8_nd/ct8_st. A
                    // slot is emitted when its name or amount is non-blank after trimming; with
                    // only ct1 and ct3 filled, two <Product> elements are written. The name and
                    // amount themselves are written untrimmed.
                    for (int j = 1; j < 9; j++)
                    {
                        if (dr["ct" + j.ToString() + "_nd"].ToString().Trim() != "" || dr["ct" + j.ToString() + "_st"].ToString().Trim() != "")
                        {
                            sb.Append("<Product><ProdName>");
                            sb.Append(Util.convertSpecialCharacter(dr["ct" + j.ToString() + "_nd"].ToString()));
                            sb.Append("</ProdName><ProdUnit></ProdUnit><ProdQuantity></ProdQuantity><ProdPrice></ProdPrice><Amount>");
                            sb.Append(dr["ct" + j.ToString() + "_st"].ToString());
                            sb.Append("</Amount></Product>");
                        }
                    }
                    sb.Append("</Products><Total>");
                    sb.Append(dr["cuoc"].ToString().Trim());
                    // VATRate is the constant 10; DiscountAmount, ProdUnit, ProdQuantity and
                    // ProdPrice are always empty elements.
                    sb.Append("</Total><DiscountAmount></DiscountAmount><VATRate>10</VATRate><VATAmount>");
                    sb.Append(dr["thue"].ToString().Trim());
                    sb.Append("</VATAmount><Amount>");
                    sb.Append(dr["tongcong"].ToString().Trim());
                    sb.Append("</Amount>");
                    string t = "";
                    NumberToLeter dtbc = new NumberToLeter();
                    long tiencuoc;
                    // Words are produced only when tongcong parses as a whole long. "150000" is
                    // passed to DocTienBangChu, while "150000.50" or a blank value fails and
                    // leaves <AmountInWords> empty.
                    if (long.TryParse(dr["tongcong"].ToString().Trim(), out tiencuoc))
                    {
                        t = dtbc.DocTienBangChu(tiencuoc, t);
                    }

                    sb.Append("<AmountInWords>");
                    sb.Append(t);
                    sb.Append("</AmountInWords></Invoice></Inv>");
                    // Ends each invoice with a line break, so the output has one invoice per line.
                    sb.AppendLine();
                }

                foreach (DataRow dr in dt.Rows)
                {
                    i++;
                    if (i % 10000 == 0)
                    {
                        byte[] bytes = encode.GetBytes(sb.ToString());
                        outfile.Write(bytes, 0, bytes.Length);
                        sb.Clear();
                    }
                    sb.Append("<Inv><key>");
                    sb.Append(Util.convertSpecialCharacter(dr["Matb"].ToString().Trim()));
                    sb.Append("</key><Invoice><CusCode>");
                    sb.Append(Util.convertSpecialCharacter(dr["makh"].ToString().Trim()));
                    sb.Append("</CusCode><CusName>");
                    sb.Append(Util.convertSpecialCharacter(dr["Ten_tt"].ToString().Trim()));
                    sb.Append("</CusName><CusAddress>");
                    sb.Append(Util.convertSpecialCharacter(dr["Diachi_tt"].ToString().Trim()));
                    sb.Append("</CusAddress>");

                    sb.Append("<CusPhone>");
                    sb.Append(dr["Matb"].ToString().Trim());
                    sb.Append("</CusPhone>");

                    sb.Append("<CusTaxCode>");
                    sb.Append(dr["ms_thue"].ToString().Trim());
                    sb.Append("</CusTaxCode>");

                    sb.Append("<PaymentMethod>");
                    sb.Append(Util.convertSpecialCharacter(dr["httt"].ToString().Trim()));
                    sb.Append("</PaymentMethod><KindOfService>");
                    sb.Append(Util.convertSpecialCharacter(dr["khd_tra"].ToString().Trim()));
                    sb.Append("</KindOfService><Products>");

                    for (int j = 1; j < 9; j++)
                    {
                        if (dr["ct" + j.ToString() + "_nd"].ToString().Trim() != "" || dr["ct" + j.ToString() + "_st"].ToString().Trim() != "")
                        {
                            sb.Append("<Product><ProdName>");
                            sb.Append(Util.convertSpecialCharacter(dr["ct" + j.ToString() + "_nd"].ToString()));
                            sb.Append("</ProdName><ProdUnit></ProdUnit><ProdQuantity></ProdQuantity><ProdPrice></ProdPrice><Amount>");
                            sb.Append(dr["ct" + j.ToString() + "_st"].ToString());
                            sb.Append("</Amount></Product>");
                        }
                    }
                    sb.Append("</Products><Total>");
                    sb.Append(dr["cuoc"].ToString().Trim());
                    sb.Append("</Total><DiscountAmount></DiscountAmount><VATRate>10</VATRate><VATAmount>");
                    sb.Append(dr["thue"].ToString().Trim());
                    sb.Append("</VATAmount><Amount>");
                    sb.Append(dr["tongcong"].ToString().Trim());
                    sb.Append("</Amount>");
                    string t = "";
                    NumberToLeter dtbc = new NumberToLeter();
                    long tiencuoc;
                    if (long.TryParse(dr["tongcong"].ToString().Trim(), out tiencuoc))
                    {
                        t = dtbc.DocTienBangChu(tiencuoc, t);
                    }

                    sb.Append("<AmountInWords>");
                    sb.Append(t);
                    sb.Append("</AmountInWords></Invoice></Inv>");
                    sb.AppendLine();
                }

                // The root closes only after the last row. The flush inside the loop never writes
                // the closing tag, so this final write completes the document.
                sb.Append("</Invoices>");
                byte[] lastBytes = encode.GetBytes(sb.ToString());
                outfile.Write(lastBytes, 0, lastBytes.Length);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds the same XML as GetStreamXML, but writes it through a StreamWriter to temp.xml in
        /// InvZipFiles, which must already exist or the StreamWriter constructor throws.
        /// </summary>
        private void GetStringXML(DataTable dt)
        {

            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Capacity = 1024 * 1024 * 32;
                // Opened in append mode, so an existing temp.xml is extended rather than replaced.
                // StreamWriter's default UTF-8 encoding writes no byte-order mark.
                StreamWriter sout = new StreamWriter(Directory.GetCurrentDirectory() + @"\InvZipFiles\temp.xml", true);
                sb.Append("<Invoices>");
                int i = 0;
                foreach (DataRow dr in dt.Rows)
                {
                    i++;
                    // Flushes every 10000 rows, with the same counting as GetStreamXML.
                    if (i % 10000 == 0)
                    {
                        sout.Write(sb.ToString());
                        sb.Clear();
                    }
                    sb.Append("<Inv><key>");
                    sb.Append(Util.convertSpecialCharacter(dr["Matb"].ToString().Trim()));
                    sb.Append("</key><Invoice><CusCode>");
                    sb.Append(Util.convertSpecialCharacter(dr["makh"].ToString().Trim()));
                    sb.Append("</CusCode><CusName>");
                    sb.Append(Util.convertSpecialCharacter(dr["Ten_tt"].ToString().Trim()));
                    sb.Append("</CusName><CusAddress>");
                    sb.Append(Util.convertSpecialCharacter(dr["Diachi_tt"].ToString().Trim()));
                    sb.Append("</CusAddress>");

                    sb.Append("<CusPhone>");
                    sb.Append(dr["Matb"].ToString().Trim());                    
                    sb.Append("</CusPhone>");

                    sb.Append("<CusTaxCode>");
                    sb.Append(dr["ms_thue"].ToString().Trim());
                    sb.Append("</CusTaxCode>");                    
                    
                    sb.Append("<PaymentMethod>");
                    sb.Append(Util.convertSpecialCharacter(dr["httt"].ToString().Trim()));
                    sb.Append("</PaymentMethod><KindOfService>");
                    sb.Append(Util.convertSpecialCharacter(dr["khd_tra"].ToString().Trim()));
                    sb.Append("</KindOfService><Products>");

                    for (int j = 1; j < 9; j++)
                    {
                        if (dr["ct" + j.ToString() + "_nd"].ToString().Trim() != "" || dr["ct" + j.ToString() + "_st"].ToString().Trim() != "")
                        {
                            sb.Append("<Product><ProdName>");
                            sb.Append(Util.convertSpecialCharacter(dr["ct" + j.ToString() + "_nd"].ToString()));
                            sb.Append("</ProdName><ProdUnit></ProdUnit><ProdQuantity></ProdQuantity><ProdPrice></ProdPrice><Amount>");
                            sb.Append(dr["ct" + j.ToString() + "_st"].ToString());
                            sb.Append("</Amount></Product>");
                        }
                    }
                    sb.Append("</Products><Total>");
                    sb.Append(dr["cuoc"].ToString().Trim());
                    sb.Append("</Total><DiscountAmount></DiscountAmount><VATRate>10</VATRate><VATAmount>");
                    sb.Append(dr["thue"].ToString().Trim());
                    sb.Append("</VATAmount><Amount>");
                    sb.Append(dr["tongcong"].ToString().Trim());
                    sb.Append("</Amount>");
                    string t = "";
                    NumberToLeter dtbc = new NumberToLeter();
                    long tiencuoc;
                    if (long.TryParse(dr["tongcong"].ToString().Trim(), out tiencuoc))
                    {
                        t = dtbc.DocTienBangChu(tiencuoc, t);
                    }

                    sb.Append("<AmountInWords>");
                    sb.Append(t);
                    sb.Append("</AmountInWords></Invoice></Inv>");
                    sb.AppendLine();
                }

                foreach (DataRow dr in dt.Rows)
                {
                    i++;
                    if (i % 10000 == 0)
                    {
                        sout.Write(sb.ToString());
                        sb.Clear();
                    }
                    sb.Append("<Inv><key>");
                    sb.Append(Util.convertSpecialCharacter(dr["Matb"].ToString().Trim()));
                    sb.Append("</key><Invoice><CusCode>");
                    sb.Append(Util.convertSpecialCharacter(dr["makh"].ToString().Trim()));
                    sb.Append("</CusCode><CusName>");
                    sb.Append(Util.convertSpecialCharacter(dr["Ten_tt"].ToString().Trim()));
                    sb.Append("</CusName><CusAddress>");
                    sb.Append(Util.convertSpecialCharacter(dr["Diachi_tt"].ToString().Trim()));
                    sb.Append("</CusAddress>");

                    sb.Append("<CusPhone>");
                    sb.Append(dr["Matb"].ToString().Trim());
                    sb.Append("</CusPhone>");

                    sb.Append("<CusTaxCode>");
                    sb.Append(dr["ms_thue"].ToString().Trim());
                    sb.Append("</CusTaxCode>");

                    sb.Append("<PaymentMethod>");
                    sb.Append(Util.convertSpecialCharacter(dr["httt"].ToString().Trim()));
                    sb.Append("</PaymentMethod><KindOfService>");
                    sb.Append(Util.convertSpecialCharacter(dr["khd_tra"].ToString().Trim()));
                    sb.Append("</KindOfService><Products>");

                    for (int j = 1; j < 9; j++)
                    {
                        if (dr["ct" + j.ToString() + "_nd"].ToString().Trim() != "" || dr["ct" + j.ToString() + "_st"].ToString().Trim() != "")
                        {
                            sb.Append("<Product><ProdName>");
                            sb.Append(Util.convertSpecialCharacter(dr["ct" + j.ToString() + "_nd"].ToString()));
                            sb.Append("</ProdName><ProdUnit></ProdUnit><ProdQuantity></ProdQuantity><ProdPrice></ProdPrice><Amount>");
                            sb.Append(dr["ct" + j.ToString() + "_st"].ToString());
                            sb.Append("</Amount></Product>");
                        }
                    }
                    sb.Append("</Products><Total>");
                    sb.Append(dr["cuoc"].ToString().Trim());
                    sb.Append("</Total><DiscountAmount></DiscountAmount><VATRate>10</VATRate><VATAmount>");
                    sb.Append(dr["thue"].ToString().Trim());
                    sb.Append("</VATAmount><Amount>");
                    sb.Append(dr["tongcong"].ToString().Trim());
                    sb.Append("</Amount>");
                    string t = "";
                    NumberToLeter dtbc = new NumberToLeter();
                    long tiencuoc;
                    if (long.TryParse(dr["tongcong"].ToString().Trim(), out tiencuoc))
                    {
                        t = dtbc.DocTienBangChu(tiencuoc, t);
                    }

                    sb.Append("<AmountInWords>");
                    sb.Append(t);
                    sb.Append("</AmountInWords></Invoice></Inv>");
                    sb.AppendLine();
                }
                // The closing root tag goes out with the last partial batch.
                sb.Append("</Invoices>");
                sout.Write(sb.ToString());
                // Close flushes the writer's internal buffer to disk; text still buffered would
                // not reach the file without it.
                sout.Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }        
        
        /// <summary>
        /// Switches to customer mode: labelMenu "1" selects the ReadDBF_KH branch, and the Fkey
        /// label, text box and button are hidden because that branch does not read them.
        /// </summary>
        private void xuấtDữLiệuKháchHàngToolStripMenuItem_Click(object sender, EventArgs e)
        {
            labelTitle.Text = "Xuất dữ liệu khách hàng";
            labelMenu.Text = "1";
            labelFkey.Visible = false;
            textBoxFkey.Visible = false;
            buttonFkey.Visible = false;
        }

        /// <summary>
        /// Switches to invoice mode: labelMenu "2" selects the ReadDBF branch, which reads
        /// textBoxFkey, so its controls are shown.
        /// </summary>
        private void xuấtDữLiệuHóaĐơnToolStripMenuItem_Click(object sender, EventArgs e)
        {
            labelTitle.Text = "Xuất dữ liệu hóa đơn";
            labelMenu.Text = "2";
            labelFkey.Visible = true;
            textBoxFkey.Visible = true;
            buttonFkey.Visible = true;
        }

        /// <summary>
        /// Reuses the shared dlgOpenFile with a text filter. btnSelect_Click sets the filter back
        /// to DBF on each use, so neither handler depends on the other's setting.
        /// </summary>
        private void buttonFkey_Click(object sender, EventArgs e)
        {
            try
            {
                dlgOpenFile.Filter = "Text file (*.txt)|*.txt";
                dlgOpenFile.Multiselect = false;
                DialogResult result = dlgOpenFile.ShowDialog();
                if (result == DialogResult.OK && dlgOpenFile.CheckFileExists)
                {
                    // Stores only the path; invoice mode reads the file later with ReadAllLines.
                    textBoxFkey.Text = dlgOpenFile.FileName;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Kiểm tra lại file .txt");
            }
        }

    }
}
