/*
 * Tests the ReadShakhes form with xUnit, both through its named controls and through its public
 * converter methods. The Run test writes a small HTML table into a temp folder, clicks Run twice
 * and checks the record file that appears beside the page. The other tests cover empty input, the
 * Persian-to-Gregorian date and digit converters, and the Exit button.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

// Mono's Windows Forms is not safe with forms made on two threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ReadShakhes.Tests
{
    public class ReadShakhesTests
    {
        /// <summary>
        /// Creates and shows a form, then puts the given path into the control named txtFile; the
        /// caller owns the form and must dispose it.
        /// </summary>
        static ReadShakhes ShowForm(string path)
        {
            ReadShakhes form = new ReadShakhes();
            form.Show();
            form.Controls["txtFile"].Text = path;
            return form;
        }

        /// <summary>
        /// Builds one table row with the date in a span in the first cell and the value in the
        /// second cell.
        /// </summary>
        static string Row(string date, string value)
        {
            return "\t<tr onmouseover=\"this.className='hover'\">\n\t<td><span>" + date + "</span>\n\t<td>" + value + "\n\t</td></tr>\n";
        }

        [Fact]
        public void RunAppendsOneRecordPerPairOfRows()
        {
            // A random folder keeps each run's page and records apart; the records are expected
            // beside the page as Shakhes.txt.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string page = Path.Combine(dir, "Shakhes.htm");
            string records = Path.Combine(dir, "Shakhes.txt");
            File.WriteAllText(page, "<html><table>\n"
                + Row("۱۳۹۲/۰۱/۰۵", "۴۵,۶۷۸") + Row("۱۳۹۲/۰۱/۰۶", "۴۵,۹۰۰") + Row("۱۳۹۲/۰۱/۰۷", "۴۵,۵۰۰")
                + "</table></html>\n");
            // Three rows give two records, one per adjacent pair. The first is dated from the
            // 1392/01/05 row as 20130325 and holds 45900, 45900, 45678, 45678: the later value,
            // the larger, the smaller, then the earlier value.
            string[] expected =
            {
                "Shakhes,D,20130325,000000,45900,45900,45678,45678,0,0",
                "Shakhes,D,20130326,000000,45500,45900,45500,45900,0,0",
            };

            using (ReadShakhes form = ShowForm(page))
            {
                Button run = (Button)form.Controls["btnRun"];
                run.PerformClick();
                Assert.Equal(expected, File.ReadAllLines(records));
                Assert.False(File.Exists(Path.GetTempPath() + "Temp.txt"));

                // A second click appends instead of overwriting, so both records appear twice, and
                // the button must be enabled again afterwards.
                run.PerformClick();
                Assert.Equal(new[] { expected[0], expected[1], expected[0], expected[1] }, File.ReadAllLines(records));
                Assert.True(run.Enabled);
            }
            Directory.Delete(dir, true);
        }

        [Fact]
        public void RunWithEmptyPathWritesNothing()
        {
            // Removes any leftover Temp.txt so the later check proves that an empty path creates
            // none.
            File.Delete(Path.GetTempPath() + "Temp.txt");
            using (ReadShakhes form = ShowForm(""))
            {
                Button run = (Button)form.Controls["btnRun"];
                run.PerformClick();
                Assert.True(run.Enabled);
                Assert.False(File.Exists(Path.GetTempPath() + "Temp.txt"));
            }
        }

        [Theory]
        [InlineData("1392/1/1", "20130321")]   // stays in its Gregorian month
        [InlineData("1392/1/15", "20130404")]  // rolls into the next month
        [InlineData("1392/10/11", "20140101")] // Dey rolls into January of the next year
        [InlineData("1391/1/1", "20120320")]   // year % 4 == 3: day moved back
        [InlineData("1390/12/10", "20120229")] // year % 4 == 2: Esfand fits 29 days
        [InlineData("1390/12/11", "20120301")] // year % 4 == 2: Esfand rolls back by 10
        public void ConvertDatesGivesGregorianDate(string persian, string gregorian)
        {
            using (ReadShakhes form = new ReadShakhes())
            {
                // The result is an eight-digit yyyyMMdd string.
                Assert.Equal(gregorian, form.convertDates(persian));
            }
        }

        [Theory]
        [InlineData("۴۵۶۷۸", 45678)]
        [InlineData("", 0)]
        public void ConvertStr2IntReadsPersianDigits(string digits, int number)
        {
            using (ReadShakhes form = new ReadShakhes())
            {
                // An empty string reads as zero instead of failing.
                Assert.Equal(number, form.Convert_Str2Int(digits));
            }
        }

        [Fact]
        public void ExitClosesTheForm()
        {
            ReadShakhes form = ShowForm("");
            ((Button)form.Controls["btnExit"]).PerformClick();
            // Closing a shown form disposes it, so this test needs no using block.
            Assert.True(form.IsDisposed);
        }
    }
}
