/*
 * Turns a saved HTML table of dated values into comma-separated rows. Open puts a chosen .htm path
 * in the text box. Run reads that file, takes the two lines after each row marker, converts the
 * date with Convert_Str2Int and convertDates, and writes "yyyyMMdd<TAB>value" lines to Temp.txt in
 * the temp folder. A second pass reads Temp.txt as consecutive pairs and appends one row per pair
 * to a .txt beside the source, then deletes Temp.txt. The two passes share only Temp.txt, so the
 * first writer must be closed before the second pass opens it.
 */
using System;
using System.IO;

using System.Text;
using System.Windows.Forms;

namespace ReadShakhes
{
    public partial class ReadShakhes : Form
    {
        /// <summary>
        /// Expects "year/month/day" in ASCII digits and returns yyyyMMdd. It adds 621 to the year,
        /// 2 to the month and a per-month offset to the day. If the offset passes the case's limit,
        /// it subtracts a second constant and moves one month on. Example: 1390/1/5 gives day 25,
        /// month 3 and "20110325". For 1390/1/15, 35 &gt; 31, so the day becomes 4 and the month 4,
        /// giving "20110404".
        /// </summary>
        public string convertDates(string date)
        {
            #region
            // The part count is not checked, and int.Parse only takes ASCII digits, which is why
            // btnRun converts the digits before calling this.
            string[] arr = date.Split('/');

            int year = int.Parse(arr[0]);
            int tempMonth = int.Parse(arr[1]);
            int day = int.Parse(arr[2]);
            int maxDay = 0;
            int leapDays = 0;

            // Years with remainder 3 move the day one earlier before any offset. So 1391/1/5 is
            // worked as day 4 and gives "20120324".
            if (year % 4 == 3)
            {
                day = day - 1;
            }
            // Only case 12 reads maxDay and leapDays. Remainder 2 gives 29 and 10, and any other
            // year gives 28 and 9.
            if (year % 4 == 2)
            {
                maxDay = 29;
                leapDays = 10;
            }
            else
            {
                maxDay = 28;
                leapDays = 9;
            }

            year = year + 621;
            // The original month stays in `month` to choose the switch case, while tempMonth
            // becomes the output month.
            int month = tempMonth;
            tempMonth = tempMonth + 2;

            // Source months 11 and 12 wrap here: 13 becomes 1 and 14 becomes 2, and the year rises
            // by one.
            if (tempMonth > 12)
            {
                tempMonth = tempMonth % 12;
                year = year + 1;
            }

            // A month outside 1 to 12 matches no case, so the day keeps its value and only the
            // year and month shifts apply.
            switch (month)
            {
                case 1:
                    if (day + 20 <= 31)
                    {
                        day = day + 20;
                    }
                    else
                    {
                        day = day - 11;
                        tempMonth = tempMonth + 1;
                        if (tempMonth > 12)
                        {
                            tempMonth = tempMonth % 12;
                            year = year + 1;
                        }
                    }
                    break;
                case 2:
                    if (day + 20 <= 30)
                    {
                        day = day + 20;
                    }
                    else
                    {
                        day = day - 10;
                        tempMonth = tempMonth + 1;
                        if (tempMonth > 12)
                        {
                            tempMonth = tempMonth % 12;
                            year = year + 1;
                        }
                    }
                    break;
                case 3:
                    if (day + 21 <= 31)
                    {
                        day = day + 21;
                    }
                    else
                    {
                        day = day - 10;
                        tempMonth = tempMonth + 1;
                        if (tempMonth > 12)
                        {
                            tempMonth = tempMonth % 12;
                            year = year + 1;
                        }
                    }
                    break;
                case 4:
                    if (day + 21 <= 30)
                    {
                        day = day + 21;
                    }
                    else
                    {
                        day = day - 9;
                        tempMonth = tempMonth + 1;
                        if (tempMonth > 12)
                        {
                            tempMonth = tempMonth % 12;
                            year = year + 1;
                        }
                    }
                    break;
                case 5:
                    if (day + 22 <= 31)
                    {
                        day = day + 22;
                    }
                    else
                    {
                        day = day - 9;
                        tempMonth = tempMonth + 1;
                        if (tempMonth > 12)
                        {
                            tempMonth = tempMonth % 12;
                            year = year + 1;
                        }
                    }
                    break;
                case 6:
                    if (day + 22 <= 31)
                    {
                        day = day + 22;
                    }
                    else
                    {
                        day = day - 9;
                        tempMonth = tempMonth + 1;
                        if (tempMonth > 12)
                        {
                            tempMonth = tempMonth % 12;
                            year = year + 1;
                        }
                    }
                    break;
                case 7:
                    if (day + 22 <= 30)
                    {
                        day = day + 22;
                    }
                    else
                    {
                        day = day - 8;
                        tempMonth = tempMonth + 1;
                        if (tempMonth > 12)
                        {
                            tempMonth = tempMonth % 12;
                            year = year + 1;
                        }
                    }
                    break;
                case 8:
                    if (day + 22 <= 31)
                    {
                        day = day + 22;
                    }
                    else
                    {
                        day = day - 9;
                        tempMonth = tempMonth + 1;
                        if (tempMonth > 12)
                        {
                            tempMonth = tempMonth % 12;
                            year = year + 1;
                        }
                    }
                    break;
                case 9:
                    if (day + 21 <= 30)
                    {
                        day = day + 21;
                    }
                    else
                    {
                        day = day - 9;
                        tempMonth = tempMonth + 1;
                        if (tempMonth > 12)
                        {
                            tempMonth = tempMonth % 12;
                            year = year + 1;
                        }
                    }
                    break;
                case 10:
                    if (day + 21 <= 31)
                    {
                        day = day + 21;
                    }
                    else
                    {
                        day = day - 10;
                        tempMonth = tempMonth + 1;
                        if (tempMonth > 12)
                        {
                            tempMonth = tempMonth % 12;
                            year = year + 1;
                        }
                    }
                    break;
                case 11:
                    if (day + 20 <= 31)
                    {
                        day = day + 20;
                    }
                    else
                    {
                        day = day - 11;
                        tempMonth = tempMonth + 1;
                        if (tempMonth > 12)
                        {
                            tempMonth = tempMonth % 12;
                            year = year + 1;
                        }
                    }
                    break;
                // Example: 1390/12/10 has remainder 2, and 29 ≤ 29 gives "20120229". 1389/12/10
                // has limit 28, so the day becomes 10 - 9 = 1 and tempMonth goes 2 then 3, giving
                // "20110301".
                case 12:
                    if (day + 19 <= maxDay)
                    {
                        day = day + 19;
                    }
                    else
                    {
                        day = day - leapDays;
                        tempMonth = tempMonth + 1;
                        if (tempMonth > 12)
                        {
                            tempMonth = tempMonth % 12;
                            year = year + 1;
                        }
                    }
                    break;
            }

            string strMonth;
            string strDay;

            // Both parts are zero-padded to two digits so the result keeps a fixed width; month 3
            // and day 4 become "0304".
            if (tempMonth < 10)
            {
                strMonth = "0" + tempMonth.ToString();
            }
            else
            {
                strMonth = tempMonth.ToString();
            }
            if (day < 10)
            {
                strDay = "0" + day.ToString();
            }
            else
            {
                strDay = day.ToString();
            }

            return year.ToString() + strMonth + strDay;
            #endregion
        }
        
        public ReadShakhes()
        {
            // Builds the controls and attaches the three click handlers.
            InitializeComponent();
        }

        /// <summary>
        /// Each character counts as its code offset from '۰' and is added in base 10, so "۱۳۹۰"
        /// gives 1390. An empty string gives 0, and no character is range-checked.
        /// </summary>
        public int Convert_Str2Int(string Str)
        {
            int number = 0;
            for (int i = 0; i < Str.Length; i++)
                number = number * 10 + (Str[i] - '۰');
            return number;
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            // The path is copied only on OK, so Cancel keeps the previous path. The dialog offers
            // only *.htm files.
            if (openFile.ShowDialog() == DialogResult.OK)
            {
                txtFile.Text = openFile.FileName;
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// An empty path does nothing. Any exception shows its message, and finally always
        /// re-enables the button.
        /// </summary>
        private void btnRun_Click(object sender, EventArgs e)
        {
            StreamReader MainBuffer = null, TempBuffer2 = null;
            StreamWriter TempBuffer = null, FinalBuffer = null;
            try
            {
                btnRun.Enabled = false;
                if (txtFile.Text != string.Empty)
                {
                    string date;

                    MainBuffer = new StreamReader(txtFile.Text);
                    // Temp.txt is overwritten on each run (append false). UTF8Encoding.Default is
                    // the inherited static Encoding.Default.
                    TempBuffer = new StreamWriter(Path.GetTempPath() + "Temp.txt", false, UTF8Encoding.Default);

                    string[] mainLine;
                    string line;
                    int year = 0;
                    int month = 0;
                    int day = 0;
                    int indexValue = 0;

                    while (!MainBuffer.EndOfStream)
                    {
                        line = MainBuffer.ReadLine();
                        line = line.Replace("\t", "");
                        // Tabs are stripped so indented markup still matches the marker. Reaching
                        // end of file without a marker makes the following if fail and ends the
                        // outer loop.
                        while (!line.StartsWith("<tr onmouseover") && !MainBuffer.EndOfStream)
                        {
                            line = MainBuffer.ReadLine();
                            line = line.Replace("\t", "");
                        }
                        if (line.StartsWith("<tr onmouseover"))
                        {
                            // The two lines after the marker are joined. Removing '<' and ',' and
                            // then splitting on '>' leaves the date in field 2, followed by five
                            // characters that get cut off, and the value as plain digits in field
                            // 4.
                            string tempLine = MainBuffer.ReadLine();
                            tempLine = tempLine.Replace("\t", "");
                            // If the file ends inside a row, ReadLine returns null and Replace
                            // throws, which lands in the catch.
                            tempLine += MainBuffer.ReadLine().Replace("\t", "");
                            tempLine = tempLine.Replace("<", "");
                            tempLine = tempLine.Replace(",", "");

                            mainLine = tempLine.Split('>');

                            date = mainLine[2].Substring(0, mainLine[2].Length - 5);
                            // The date parts become ints and are rebuilt with ASCII digits and
                            // '/', because convertDates parses them with int.Parse.
                            year = Convert_Str2Int(date.Split('/')[0]);
                            month = Convert_Str2Int(date.Split('/')[1]);
                            day = Convert_Str2Int(date.Split('/')[2]);
                            date = year.ToString() + "/" + month + "/" + day;
                            date = convertDates(date);
                            indexValue = Convert_Str2Int(mainLine[4]);

                            // The tab is the separator that the second pass splits on.
                            TempBuffer.WriteLine(date + "\t" + indexValue);
                        }
                    }
                    MainBuffer.Close();
                    TempBuffer.Close();

                    TempBuffer2 = new StreamReader(Path.GetTempPath() + "Temp.txt");
                    // The last four characters are dropped and ".txt" added, so C:\data\abc.htm
                    // becomes C:\data\abc.txt. Append is true, so reruns add more rows.
                    FinalBuffer = new StreamWriter(txtFile.Text.Substring(0, txtFile.Text.Length - 4) + ".txt", true, UTF8Encoding.Default);

                    string[] pathParts;

                    // Splitting on both separators leaves the bare file name, "abc", as the last
                    // part, and that name fills the first column.
                    pathParts = txtFile.Text.Substring(0, txtFile.Text.Length - 4).Split('\\', '/');
                    // With no rows, this returns null and EndOfStream is already true, so the loop
                    // is skipped and nothing is written.
                    string firstLine = TempBuffer2.ReadLine();

                    // Each line is paired with the one after it, so N temp lines give N-1 rows.
                    // The last line only supplies values.
                    while (!TempBuffer2.EndOfStream)
                    {
                        string secondLine;
                        if (!TempBuffer2.EndOfStream)
                            secondLine = TempBuffer2.ReadLine();
                        else
                            secondLine = firstLine;
                        string nextValue = secondLine.Split('\t')[1];
                        string currentValue = firstLine.Split('\t')[1];
                        string high;
                        string low;
                        // The two values are compared as ints, so high and low are the larger and
                        // smaller of the pair.
                        if (int.Parse(nextValue) > int.Parse(currentValue))
                        {
                            high = nextValue;
                            low = currentValue;
                        }
                        else
                        {
                            high = currentValue;
                            low = nextValue;
                        }

                        // Example: "20110325\t100" followed by "20110326\t120" gives
                        // "abc,D,20110325,000000,120,120,100,100,0,0".
                        FinalBuffer.WriteLine(pathParts[pathParts.Length - 1] + ",D," + firstLine.Split('\t')[0] + ",000000," + nextValue + "," + high + "," + low + "," + currentValue + ",0,0");
                        firstLine = secondLine;
                    }

                    TempBuffer2.Close();
                    FinalBuffer.Close();

                    // Runs only after both temp streams are closed. After an exception this line
                    // is skipped, so Temp.txt stays.
                    File.Delete(Path.GetTempPath() + "Temp.txt");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Closes whatever an error left open, so files are released and written out.
                if (MainBuffer != null) MainBuffer.Close();
                if (TempBuffer != null) TempBuffer.Close();
                if (TempBuffer2 != null) TempBuffer2.Close();
                if (FinalBuffer != null) FinalBuffer.Close();
                // Runs on both success and failure, so the button can never stay disabled.
                btnRun.Enabled = true;
            }
        }
    }
}
