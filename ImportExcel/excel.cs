/*
 * Reads apartment rows and their four meter values from an Excel workbook through COM interop and
 * turns them into Item records. ImportExcel opens the workbook, keeps the worksheet names, and for
 * each sheet finds the header text and walks down the rows below it. ExcelAddress steps cell
 * references as it goes, keeping the row number in X and the column letters in Y. GetValue and
 * Find read only from the sheet that SetWorkSheet last selected, so Open must come first, then a
 * sheet selection, then the reads. Parse gathers every sheet's rows into one list, and Close quits
 * Excel.
 */
using System;
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;


namespace ImportExcel
{
    /// <summary>
    /// One apartment row as ImportExcel.Parse builds it. Each field it sets holds text, and a cell
    /// that was empty or couldn't be read becomes an empty string.
    /// </summary>
    public struct Item
    {
        public string Name;
        /// <summary>
        /// Parse does not fill this from a cell. It stores a counter of rows since the last
        /// non-empty floor cell.
        /// </summary>
        public string Flat;
        /// <summary>
        /// Parse stores the floor cell's text here, left-padded with zeros to eight characters.
        /// </summary>
        public string Floor;
        public string FlatNumber;
        /// <summary>
        /// Parse fills this field and the next three from the four cells to the right of the
        /// apartment-number cell, in left-to-right order.
        /// </summary>
        public string GVSFirst;
        public string HVSFirst;
        public string GVSNumber;
        public string HVSNumber;

        public override string ToString()
        {
            return "Name=" + Name +
            "Flat=" + Flat +
            "Floor=" + Floor +
            "FlatNumber" + FlatNumber +
            "GVSFirst=" + GVSFirst +
            "HVSFirst=" + HVSFirst +
            "GVSNumber=" + GVSNumber +
            "HVSNumber=" + HVSNumber;
        }

        /// <summary>
        /// Matches only another Item whose eight strings all hold the same text. String == compares
        /// contents, so two rows read separately with identical values are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj.GetType() == typeof(Item))
            {
                Item item = (Item)obj;
                return (item.Name == Name) && (item.Flat == Flat) && (item.Floor == Floor) && (item.FlatNumber == FlatNumber) &&
                        (item.GVSFirst == GVSFirst) && (item.HVSFirst == HVSFirst) && (item.GVSNumber == GVSNumber) && (item.HVSNumber == HVSNumber);
            }
            else
                return false;
        }

        public Item(string name, string flat, string floor, string flatnumber,
                    string gvsfirst, string hvsfirst, string gvsnumber, string hvsnumber)
        {
            Name = name;
            Flat = flat;
            Floor = floor;
            FlatNumber = flatnumber;
            GVSFirst = gvsfirst;
            HVSFirst = hvsfirst;
            GVSNumber = gvsnumber;
            HVSNumber = hvsnumber;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public partial class ExcelAddress
    {
        /// <summary>
        /// X holds the row number as text and Y holds the column letters, which is why ToString
        /// writes Y before X. IncX needs X to be a decimal integer.
        /// </summary>
        public string X, Y;

        /// <summary>
        /// With both parts empty, Empty is true and ToString returns an empty string.
        /// </summary>
        public ExcelAddress()
        {
            X = "";
            Y = "";
        }

        public ExcelAddress(string x, string y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// Splits a reference such as the absolute A1 address that Find returns. An empty string
        /// leaves both parts empty.
        /// </summary>
        public ExcelAddress(string Address)
        {
            X = ExtractX(Address);
            Y = ExtractY(Address);
        }

        /// <summary>
        /// ExtractY takes element 0 and ExtractX takes element 1 of Extract's result. Each returns
        /// an empty string for empty input or a null array.
        /// </summary>
        public string ExtractY(string Address)
        {
            if (Address != "")
            {
                string[] xy = Extract(Address);
                return (xy != null) ? xy[0] : "";
            }
            return "";
        }

        public string ExtractX(string Address)
        {
            if (Address != "")
            {
                string[] xy = Extract(Address);
                return (xy != null) ? xy[1] : "";
            }
            return "";
        }

        /// <summary>
        /// Builds an absolute A1 reference, so Y = "C" and X = "4" give "$C$4". If only one part is
        /// empty the text is still built, for example "$$4".
        /// </summary>
        public override string ToString()
        {
            if (!Empty)
                return "$" + Y + "$" + X;
            return "";
        }

        public bool Empty
        {
            get { return (X == "" && Y == ""); }
        }

        /// <summary>
        /// Moves one row down. int.Parse throws FormatException when X is empty or not a number,
        /// and OverflowException past int.MaxValue.
        /// </summary>
        public string IncX()
        {
            X = (int.Parse(X) + 1).ToString();
            return X;
        }

        /// <summary>
        /// Steps one row at a time, so an arg of zero or less leaves X unchanged.
        /// </summary>
        public string IncX(int arg)
        {
            for (int i = 0; i < arg; i++)
                IncX();
            return X;
        }

        public string IncY()
        {
            Y = IncrementAddress(Y);
            return Y;
        }

        /// <summary>
        /// Advances column letters the way spreadsheet columns count, working from the last letter
        /// and carrying into the prefix.
        /// </summary>
        private string IncrementAddress(string Y)
        {
            string result;
            char[] aa = Y.ToCharArray();
            int i;
            if (aa.Length > 0)
            {
                // A last letter before Z or z just advances, so "AB" becomes "AC" and the prefix
                // is copied unchanged.
                if ((('a' <= aa[aa.Length - 1]) && ('y' >= aa[aa.Length - 1])) || (('A' <= aa[aa.Length - 1]) && ('Y' >= aa[aa.Length - 1])))
                {
                    aa[aa.Length - 1]++;
                    result = "";
                    if (aa.Length > 1)
                    {
                        for (i = 0; i < aa.Length - 1; i++)
                            result += aa[i];
                    }
                    return result + aa[aa.Length - 1];
                }
                else
                    if ((aa[aa.Length - 1] == 'z') || (aa[aa.Length - 1] == 'Z'))
                    {
                        // A trailing Z carries: the prefix is advanced recursively and an "A"
                        // appended, so "AZ" becomes "BA" and "ZZ" becomes "AAA". A lone Z becomes
                        // "AA".
                        if (aa.Length > 1)
                        {
                            result = "";
                            for (i = 0; i < aa.Length - 1; i++)
                                result += aa[i];
                            aa = (IncrementAddress(result) + 'A').ToCharArray();
                            return new string(aa);
                        }
                        else
                            return "AA";
                    }
            }
            // Reached for an empty string, and for a last character that is not a Latin letter.
            return "A";
        }

        /// <summary>
        /// Like IncX(int), zero or a negative arg returns Y unchanged.
        /// </summary>
        public string IncY(int arg)
        {
            for (int i = 0; i < arg; i++)
                IncY();
            return Y;
        }

    }


    /// <summary>
    /// Reads apartment records from every sheet of a workbook through Excel Interop. The collected
    /// records are kept in List and exposed through ListRegistrators.
    /// </summary>
    public class ImportExcel
    {
        /// <summary>
        /// Text searched for on each sheet. Its first match marks the corner cell the table is read
        /// from.
        /// </summary>
        public const string FINDWORD = "этаж";

        /// <summary>
        /// A single Excel process is started in the constructor and ended only by Close.
        /// </summary>
        Excel.Application fXL;
        Excel.Workbook fXLWorkbook = null;
        /// <summary>
        /// The sheet that GetValue and Find read. It is null until SetWorkSheet succeeds, and is
        /// reset by Open and by a failed SetWorkSheet.
        /// </summary>
        Excel.Worksheet fXLWorksheet = null;
        string fileName;
        /// <summary>
        /// Worksheet names of the open workbook in sheet order. It is null before Open or when
        /// reading the names failed, and then Parse() returns false.
        /// </summary>
        System.Collections.ArrayList ListSheets = null;
        bool fOpen = false;
        /// <summary>
        /// Filled by Parse(). ListRegistrators hands out this same instance, so a caller's
        /// reference sees later clears and refills.
        /// </summary>
        System.Collections.ArrayList List = new System.Collections.ArrayList();

        /// <summary>
        /// Starts Excel at once, even with no file to open. Call Close to end the process.
        /// </summary>
        public ImportExcel()
        {
            fXL = new Excel.ApplicationClass();
            FileName = "";
        }
        /// <summary>
        /// The result of Open is dropped here, so check Opened afterwards.
        /// </summary>
        public ImportExcel(string filename)
        {
            fXL = new Excel.ApplicationClass();
            Open(filename);
        }

        /// <summary>
        /// Opens FileName with every optional argument left at its default. Any exception, such as
        /// a missing file or an instance already quit by Close, leaves Opened false. Clearing the
        /// selected sheet means a new SetWorkSheet is needed before reading.
        /// </summary>
        public bool Open()
        {
            try
            {
                fXLWorkbook = fXL.Workbooks.Open(FileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                fXLWorksheet = null;
                ListSheets = CreateListSheets(fXLWorkbook);
                fOpen = true;
            }
            catch
            {
                fOpen = false;
            }

            return fOpen;
        }

        /// <summary>
        /// Does nothing once closed; otherwise it ends the Excel instance even if no workbook was
        /// opened. fXL is set to null, so this object can't open another file afterwards. The forced
        /// full collection lets the released interop wrappers be finalized.
        /// </summary>
        public void Close()
        {
            if (fXL != null)
            {
                fXL.Quit();
                fXL = null;
                fXLWorkbook = null;
                fXLWorksheet = null;
                fOpen = false;
                fileName = "";
                if (ListSheets != null)
                    ListSheets.Clear();
                GC.GetTotalMemory(true);
            }
        }

        /// <summary>
        /// FileName is set before the attempt, so it keeps the path even when opening fails.
        /// </summary>
        public bool Open(string filename) 
        {
            FileName = filename;
            return Open();
        }

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }


        /// <summary>
        /// Interop sheet collections are 1-based, hence i + 1. Sheets that are not worksheets, such
        /// as chart sheets, are left out. Returns null if reading the names fails.
        /// </summary>
        private System.Collections.ArrayList CreateListSheets(Excel.Workbook workbook)
        {
            try
            {
                System.Collections.ArrayList result = new System.Collections.ArrayList();
                Excel.Sheets sheets = workbook.Sheets;
                for (int i = 0; i < sheets.Count; i++)
                    if (sheets[i + 1] is Excel.Worksheet)
                        result.Add(((Excel.Worksheet)sheets[i + 1]).Name);

                return result;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the stored list itself, and Close empties it in place.
        /// </summary>
        public System.Collections.ArrayList GetSheets
        {
            get { return ListSheets; }
        }

        /// <summary>
        /// Selects the worksheet named Name for later reads. The selection is cleared first, so an
        /// unknown name, a chart sheet's name or a closed workbook returns false with no sheet
        /// selected. The thrown exceptions only route these cases to the false return.
        /// </summary>
        public bool SetWorkSheet(string Name)
        {
            try
            {
                if (!fOpen)
                    throw new Exception();

                Excel.Sheets sheets = fXLWorkbook.Sheets;
                fXLWorksheet = null;
                for (int i = 0; i < sheets.Count; i++)
                    if (sheets[i + 1] is Excel.Worksheet && ((Excel.Worksheet)sheets[i + 1]).Name == Name)
                        fXLWorksheet = (Excel.Worksheet)sheets[i + 1];

                if (fXLWorksheet == null)
                    throw new Exception();

                return true;
            }
            catch
            {
                return false;
            }

        }


        public bool Opened
        {
            get { return fOpen; }
        }

        /// <summary>
        /// Reads Value2 of the given A1 range on the selected sheet, so numbers come back as double
        /// and text as string. An empty cell gives null, as do a closed workbook, no selected sheet
        /// and an invalid address.
        /// </summary>
        public object GetValue(string Addr)
        {
            try
            {
                if (!fOpen)
                    throw new Exception();

                if (fXLWorksheet == null)
                    throw new Exception();

                return fXLWorksheet.get_Range(Addr, Type.Missing).Value2;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The result of SetWorkSheet is not checked. An unknown sheet leaves none selected, so the
        /// inner read returns null. A found sheet stays selected after the call.
        /// </summary>
        public object GetValue(string WorkSheet, string Addr)
        {
            try
            {
                if (!Opened)
                    throw new Exception();

                SetWorkSheet(WorkSheet);

                return GetValue(Addr);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// X is the row and Y the column, so X = "4" and Y = "C" read "$C$4". Two empty parts give
        /// an empty address and therefore null.
        /// </summary>
        public object GetValue(string WorkSheet, string X, string Y)
        {
            ExcelAddress ea = new ExcelAddress(X, Y);

            return GetValue(WorkSheet, ea.ToString());
        }


        /// <summary>
        /// Some sheet must already be selected, because that check runs before switching. After
        /// that it acts as SetWorkSheet followed by Find(Value), giving null for an unknown sheet.
        /// </summary>
        public object Find(string WorkSheet, string Value)
        {
            try
            {
                if (!fOpen)
                    throw new Exception();

                if (fXLWorksheet == null)
                    throw new Exception();

                SetWorkSheet(WorkSheet);

                return Find(Value);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Searches the selected sheet's used range forward and returns the first hit's address in
        /// absolute A1 form, such as "$B$3". With no match, Range.Find yields null, so get_Address
        /// throws and the catch returns null.
        /// </summary>
        public object Find(string Value)
        {
            try
            {
                if (!fOpen)
                    throw new Exception();
                if (fXLWorksheet == null)
                    throw new Exception();

                object range = fXLWorksheet.UsedRange.Find(Value, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlSearchDirection.xlNext, Type.Missing, Type.Missing, Type.Missing);

                return ((Excel.Range)range).get_Address(Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Reads one sheet, starting from the first cell that matches FINDWORD. If that cell is
        /// $B$3, the name, floor and apartment-number cells are $C$4, $D$4 and $E$4. The four
        /// reading and meter cells are $F$4 to $I$4. Each pass of the loop moves every address one
        /// row down. Returns false if the sheet can't be selected or has no such cell.
        /// </summary>
        private bool Parse(string Worksheet)
        {
            try
            {
                if (!fOpen)
                    throw new Exception();

                if (!SetWorkSheet(Worksheet))
                    throw new Exception();

                // A sheet without the header text ends with false, and the public Parse() then
                // discards every sheet's rows.
                object sAddress = Find(FINDWORD);

                if (sAddress == null)
                    throw new Exception();

                ExcelAddress ExcelNameCoordinate = new ExcelAddress(sAddress.ToString());

                ExcelNameCoordinate.IncX();
                ExcelNameCoordinate.IncY();

                // Each coordinate is rebuilt from the previous one's text and moved one column
                // right, so all three stay on the same row.
                ExcelAddress ExcelFlatCoordinate = new ExcelAddress(ExcelNameCoordinate.ToString());
                ExcelFlatCoordinate.IncY();

                ExcelAddress ExcelFlatNumberCoordinate = new ExcelAddress(ExcelFlatCoordinate.ToString());
                ExcelFlatNumberCoordinate.IncY();

                object item = GetValue(ExcelNameCoordinate.ToString());
                string name = (item != null) ? item.ToString() : "";
                item = GetValue(ExcelFlatCoordinate.ToString());
                string flat = (item != null) ? item.ToString() : "";
                item = GetValue(ExcelFlatNumberCoordinate.ToString());
                string flatnumber = (item != null) ? item.ToString() : "";
                string floor = "";
                int n = 0;

                // Rows are read until the name column is empty. A non-empty floor cell starts a
                // new floor and resets n. For example, floor "1" in row 4 with apartments in rows
                // 4 to 6 gives Flat "0", "1" and "2". Rows without an apartment number add no Item
                // but still advance n.
                while (name != "")
                {
                    if (flat != "")
                    {
                        floor = flat;
                        n = 0;
                    }
                    if (flatnumber != "")
                    {
                        Item newitem = new Item();
                        newitem.Name = name;
                        newitem.FlatNumber = flatnumber;
                        // Pads with leading zeros to eight characters, so "3" becomes "00000003",
                        // and longer values stay as they are. floor keeps the padding for later
                        // rows of the same floor.
                        for (; floor.Length < 8; floor = "0" + floor) ;
                        newitem.Floor = floor;

                        // A fresh address starts from the apartment-number cell of the current
                        // row, so the row coordinates used by the loop are not moved.
                        ExcelAddress ExcelGVSFirstCoordinate = new ExcelAddress(ExcelFlatNumberCoordinate.ToString());
                        ExcelGVSFirstCoordinate.IncY();
                        item = GetValue(ExcelGVSFirstCoordinate.ToString());
                        newitem.GVSFirst = (item != null) ? item.ToString() : "";

                        ExcelGVSFirstCoordinate.IncY();
                        item = GetValue(ExcelGVSFirstCoordinate.ToString());
                        newitem.HVSFirst = (item != null) ? item.ToString() : "";

                        ExcelGVSFirstCoordinate.IncY();
                        item = GetValue(ExcelGVSFirstCoordinate.ToString());
                        newitem.GVSNumber = (item != null) ? item.ToString() : "";

                        ExcelGVSFirstCoordinate.IncY();
                        item = GetValue(ExcelGVSFirstCoordinate.ToString());
                        newitem.HVSNumber = (item != null) ? item.ToString() : "";
                        newitem.Flat = n.ToString();

                        List.Add(newitem);
                    }

                    // All three addresses move one row down together, so the next pass reads a
                    // single row.
                    n++;
                    ExcelNameCoordinate.IncX();
                    ExcelFlatCoordinate.IncX();
                    ExcelFlatNumberCoordinate.IncX();
                    item = GetValue(ExcelNameCoordinate.ToString());
                    name = (item != null) ? item.ToString() : "";
                    item = GetValue(ExcelFlatCoordinate.ToString());
                    flat = (item != null) ? item.ToString() : "";
                    item = GetValue(ExcelFlatNumberCoordinate.ToString());
                    flatnumber = (item != null) ? item.ToString() : "";
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Collects rows from every worksheet in GetSheets order into a fresh list. Without a sheet
        /// list, the null access ends in false. One failing sheet clears everything, so the list
        /// holds either all sheets' rows or none.
        /// </summary>
        public bool Parse()
        {
            try
            {
                List.Clear();
                for (int i = 0; i < ListSheets.Count; i++)
                    if (!Parse(ListSheets[i].ToString()))
                        throw new Exception();
                return true;
            }
            catch
            {
                List.Clear();
                return false;
            }
        }
        /// <summary>
        /// Elements are boxed Item values and must be cast back to Item. The list is empty after a
        /// failed Parse().
        /// </summary>
        public System.Collections.ArrayList ListRegistrators
        {
            get { return List; }
        }

    }
}
