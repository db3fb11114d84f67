/*
 * Holds one parsed CSV row as an ordered list of column entries, each with its zero-based
 * position, header name and text value. ToString reports the column count or an entry's fields.
 */
using System;
using System.Collections.Generic;

namespace Evdanor.Helper.Helpers;

public class CsvDynamicRecord2
{
    public override string ToString()
    {
        return $"CsvDynamicRecord2 - ColumnValues: {ColumnValues?.Count}";
    }

    public List<CsvDynamicValue> ColumnValues { get; set; } = new();
}

public class CsvDynamicValue
{
    public int Index { get; set; }

    public string? ColumnName { get; set; }
    public string? Value { get; set; }

    public override string ToString()
    {
        return $"CsvDynamicValue - Index: {Index}, ColumnName: '{ColumnName}', Value: '{Value}'";
    }
}
