/*
 * Loads a semicolon-delimited CSV file into a cached list of records, each a list of column name
 * and value entries, and lets a caller select one record and read values from it. Callers set the
 * path with InitCsvFile, load with LoadCsvFileOnce or GetAllCsvRecords, choose a record with
 * SetSelectedRecord by index or by a matching column value, then read through GetColumnValue or
 * GetColumnIndexValue. The cached list and the selected record are shared state, so selection and
 * value reads do nothing or return an empty string until a list is loaded and a record chosen.
 * ReadCsvHeader reads only the header row and appends its names to an observable collection.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using CsvHelper;
using CsvHelper.Configuration;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;

namespace Evdanor.Helper.Helpers;

public class FilenameGeneratorCsv : IFilenameGeneratorCsv
{
    private readonly ILogger _log;
    /// <summary>
    /// Null until the first successful load; a reload replaces it without touching the selected
    /// record, which can then point at a record from the previous list.
    /// </summary>
    private List<CsvDynamicRecord2>? _csvDynamicRecords;
    private CsvDynamicRecord2? _csvSelectedDynamicRecord;

    public string? CsvFile { get; set; }
    public CsvDynamicRecord2? SelectedRecord => _csvSelectedDynamicRecord;
    public System.Collections.ObjectModel.ObservableCollection<string> CsvHeaderColumns { get; set; } = new();

    public FilenameGeneratorCsv(ILogger logger)
    {
        _log = logger ?? throw new Exception("ILogger not initialized!");
    }

    public void InitCsvFile(string csvFile)
    {
        // A null or empty path keeps the previous CsvFile.
        if (string.IsNullOrEmpty(csvFile)) return;

        CsvFile = csvFile;
    }

    public void LoadCsvFileOnce(bool forceLoad = false)
    {
        // With forceLoad false a loaded list, even an empty one, is kept; passing true rereads the
        // file.
        if (_csvDynamicRecords != null && !forceLoad) return;

        // load all records once
        GetAllCsvRecords();
    }

    public CsvDynamicRecord2? GetFirstRecord()
    {
        return _csvDynamicRecords?.FirstOrDefault();
    }

    public List<CsvDynamicRecord2> GetAllCsvRecords()
    {
        _log.Info($"GetAllCsvRecords( _csvFile: '{CsvFile}' )");

        // Without a path nothing is read and the cache stays as it was, so LoadCsvFileOnce tries
        // again on its next call while the list is still null.
        if (string.IsNullOrEmpty(CsvFile))
        {
            return [];
        }

        List<CsvDynamicRecord2> result = ReadCsvWithHeaders(CsvFile);

        _log.Debug($"CSV records count: {result.Count} )");

        _csvDynamicRecords = result;
        return result;
    }
    
    private List<CsvDynamicRecord2> ReadCsvWithHeaders(string csvFile)
    {
        if (string.IsNullOrEmpty(csvFile))
        {
            return [];
        }

        List<CsvDynamicRecord2> result = new List<CsvDynamicRecord2>();

        using (StreamReader reader = new StreamReader(csvFile))
        {
            CsvConfiguration csvConfig = new CsvConfiguration(CultureInfo.InvariantCulture);
            // The first line is read as the header, and its names become the keys of each dynamic
            // record.
            csvConfig.Delimiter = ";";
            using (CsvReader csv = new CsvReader(reader, csvConfig))
            {
                // Read all records as dynamic objects
                IEnumerable<dynamic> records = csv.GetRecords<dynamic>();

                foreach (var record in records)
                {
                    CsvDynamicRecord2 dynamicRecord = new CsvDynamicRecord2();

                    // Assuming the record is an ExpandoObject, IDictionary<string, object>, or DynamicObject
                    if (record is IDictionary<string, object> recordColumns)
                    {
                        // For anonymous types, ExpandoObject, or other dynamic types
                        int count = 0;
                        // Index counts entries in the order the dictionary yields them, restarting
                        // at 0 for every record.
                        foreach (var column in recordColumns)
                        {
                            CsvDynamicValue csvDynamicValue = new CsvDynamicValue
                            {
                                Index = count++,
                                ColumnName = column.Key,
                                Value = column.Value.ToString()
                            };
                            dynamicRecord.ColumnValues.Add(csvDynamicValue);
                        }

                        // Only records exposing a string-keyed dictionary are added; any other
                        // record is dropped without a log entry.
                        result.Add(dynamicRecord);
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Reads the CSV file and returns a list of strings representing the header record.
    /// </summary>
    /// <param name="csvFile">Path to the CSV file.</param>
    /// <returns>List of header column names.</returns>
    public List<string> ReadCsvHeader(string csvFile)
    {
        _log.Info($"ReadCsvHeader( csvFile: '{csvFile}' )");

        if (string.IsNullOrEmpty(csvFile))
        {
            return [];
        }

        List<string> result = new List<string>();

        using (StreamReader reader = new StreamReader(csvFile))
        {
            CsvConfiguration csvConfig = new CsvConfiguration(CultureInfo.InvariantCulture);
            csvConfig.Delimiter = ";";
            using (CsvReader csv = new CsvReader(reader, csvConfig))
            {
                // Read the file
                if (csv.Read())
                {
                    // Read the header record
                    if (csv.ReadHeader())
                    {
                        // Reading one row and then its header fills HeaderRecord; a null header
                        // yields an empty list.
                        result = csv.HeaderRecord?.ToList() ?? new List<string>();
                    }
                    else
                    {
                        _log.Error($"CSV read header record failed. CSV file: {csvFile}");
                    }
                }
                else
                {
                    _log.Error($"CSV read failed. CSV file: {csvFile}");
                }
            }
        }

        // Each call appends, so calling this for two files, or twice for one, leaves all those
        // names in CsvHeaderColumns.
        foreach (string column in result)
        {
            CsvHeaderColumns.Add(column);
        }

        return result;
    }
    
    public void SetSelectedRecord(int recordIndex)
    {
        if (_csvDynamicRecords == null) return;

        // The index is not range-checked, so a value outside 0 to Count-1 throws
        // ArgumentOutOfRangeException.
        _csvSelectedDynamicRecord = _csvDynamicRecords[recordIndex];
    }

    public void SetSelectedRecord(string columnName, string columnValue)
    {
        if (_csvDynamicRecords == null) return;
        if (string.IsNullOrEmpty(columnName)) return;
        if (string.IsNullOrEmpty(columnValue)) return;

        // Selects the first record holding a column whose name and value both match exactly and
        // case-sensitively; with no match the selection becomes null, clearing any earlier choice.
        _csvSelectedDynamicRecord = _csvDynamicRecords.FirstOrDefault(f =>
            f.ColumnValues.FirstOrDefault(f2 => f2.ColumnName == columnName && f2.Value == columnValue) != null);
    }
    
    public string GetColumnValue(string columnName)
    {
        // With no selected record, or no column of that name, the result is an empty string; when
        // names repeat, the first entry wins.
        if (_csvSelectedDynamicRecord == null) return string.Empty;
        
        try
        {
            var item = _csvSelectedDynamicRecord.ColumnValues.FirstOrDefault(f => f.ColumnName == columnName);
            return item?.Value ?? string.Empty;
        }
        catch (Exception e)
        {
            _log.Exception(e);
        }

        return string.Empty;
    }

    public string GetColumnIndexValue(int columnIndex)
    {
        if (_csvSelectedDynamicRecord == null) return string.Empty;

        try
        {
            // Matches the zero-based position assigned at load, so 0 is the first column of the
            // record.
            var item = _csvSelectedDynamicRecord.ColumnValues.FirstOrDefault(f => f.Index == columnIndex);
            return item?.Value ?? string.Empty;
        }
        catch (Exception e)
        {
            _log.Exception(e);
        }

        return string.Empty;
    }
}
