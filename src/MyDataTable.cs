/*
 * Turns CSV text into typed objects using reflection. The constructor parses the whole text into
 * rows of cells. CreateDataObjectByTable then treats the first row as field names and builds one T
 * for each later row, converting cells by field type. Every *StaticData loader uses it.
 */
using System.Collections.Generic;
using System;
using System.Reflection;
using Ideafixxxer.CsvParser;

public class MyDataTable
{
    /// <summary>
    /// Row 0 holds the column headers, and each later row is one record.
    /// </summary>
    private string[][] csvTable;

    public MyDataTable(string inDataText)
    {
        CsvParser parser = new CsvParser();
        csvTable = parser.Parse(inDataText);
    }

    public T[] CreateDataObjectByTable<T>() where T : new()
    {
        List<T> allData = new List<T>();
        // Starts at row 1 so the header row is not built as a record.
        for (int rowNum = 1; rowNum < this.csvTable.Length; rowNum++)
        {
            T newItemData = new T();
            System.Type MyType = typeof(T);

            for (int colNum = 0; colNum < this.csvTable[rowNum].Length; colNum++)
            {
                // Headers must match public field names exactly, including case. Columns with no
                // matching field are skipped, and a field with no column keeps its initializer
                // value.
                FieldInfo fieldInfo = MyType.GetField(this.csvTable[0][colNum]);

                if (fieldInfo != null)
                {
                    if (fieldInfo.FieldType == typeof(int))
                    {
                        int value = 0;
                        // An empty cell becomes 0 rather than throwing.
                        if (!string.IsNullOrEmpty(this.csvTable[rowNum][colNum]))
                        {
                            value = Convert.ToInt32(this.csvTable[rowNum][colNum]);
                        }
                        fieldInfo.SetValue(newItemData, value);
                    }
                    else if (fieldInfo.FieldType == typeof(float))
                    {
                        float value = 0;
                        if (!string.IsNullOrEmpty(this.csvTable[rowNum][colNum]))
                        {
                            // Invariant culture makes "1.5" parse as one and a half whatever the
                            // device locale is.
                            value = Convert.ToSingle(this.csvTable[rowNum][colNum], System.Globalization.CultureInfo.InvariantCulture);
                        }
                        fieldInfo.SetValue(newItemData, value);
                    }
                    else
                    {
                        // Every other field type gets the raw cell string, which fits the string
                        // fields these classes use.
                        fieldInfo.SetValue(newItemData, this.csvTable[rowNum][colNum]);
                    }
                }
            }
            allData.Add(newItemData);
        }
        return allData.ToArray();
    }
}
