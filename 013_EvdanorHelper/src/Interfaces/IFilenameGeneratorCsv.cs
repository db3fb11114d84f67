namespace Evdanor.Helper.Interfaces
{
    /// <summary>
    /// CSV source of file name values: a file, a selected record and its column values.
    /// </summary>
    public interface IFilenameGeneratorCsv
    {
        void InitCsvFile(string csvFile);
        void SetSelectedRecord(int recordIndex);
        void SetSelectedRecord(string columnName, string columnValue);
        string GetColumnValue(string columnName);
        string GetColumnIndexValue(int columnIndex);
    }
}
