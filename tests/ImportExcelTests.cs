/*
 * Checks ImportExcel on CSV sheets. Open and Parse turn rows into Item values, a sheet can be
 * chosen by name and a cell read by its address, and Close ends the instance.
 */
using System.Linq;
using ImportExcel;
using Xunit;

namespace Tests
{
    public class ImportExcelTests
    {
        [Fact]
        public void ParseCarriesTheFloorDownAndSkipsRowsWithoutAFlat()
        {
            var import = new ImportExcel.ImportExcel();
            Assert.True(import.Open("data/flats.csv"));
            Assert.True(import.Parse());
            var items = import.ListRegistrators.Cast<Item>().ToList();
            // Each row takes the floor address from the last floor heading above it. Rows without
            // a flat are dropped, which leaves four items.
            Assert.Equal(new[] { "Иванов", "Петров", "Кузнецов", "Смирнов" }, items.Select(i => i.Name));
            Assert.Equal(new[] { "00000005", "00000005", "00000005", "00000006" }, items.Select(i => i.Floor));
            Assert.Equal(new[] { "0", "1", "3", "0" }, items.Select(i => i.Flat));
            Assert.Equal(new Item("Иванов", "0", "00000005", "101", "12,5", "7", "111", "222"), items[0]);
            import.Close();
        }

        [Fact]
        public void ASheetWithoutTheFloorWordFailsTheWholeParse()
        {
            var import = new ImportExcel.ImportExcel("data/nofloor.csv");
            Assert.True(import.Opened);
            // When the floor word is missing, Parse fails and keeps no items at all, not even from
            // the rows it read.
            Assert.False(import.Parse());
            Assert.Empty(import.ListRegistrators);
        }

        [Fact]
        public void AMissingSheetLeavesNoneSelectedAndCloseEndsAnExcelThatOpenedNothing()
        {
            var import = new ImportExcel.ImportExcel("data/flats.csv");
            Assert.True(import.SetWorkSheet(import.GetSheets[0].ToString()));
            Assert.Equal("Иванов", import.GetValue("$C$3"));
            // A failed SetWorkSheet leaves no sheet chosen, so a cell that read a name before now
            // reads null. An instance closed before any Open cannot open afterwards.
            Assert.False(import.SetWorkSheet("Нет такого"));
            Assert.Null(import.GetValue("$C$3"));

            var unopened = new ImportExcel.ImportExcel();
            unopened.Close();
            Assert.False(unopened.Open("data/flats.csv"));
        }
    }
}
