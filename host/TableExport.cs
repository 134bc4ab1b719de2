// The table export, the part the Unity editor plays for the game: each sheet <Table>.csv in a folder
// (header row = the column names the table's GetData(DataRow) reads) fills a DataTable with cells
// typed as the table's fields, each row goes through the table's own GetData, and DataSources is
// written with protobuf-net to DataSources.bytes beside the sheets. A table with no sheet stays empty.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using ProtoBuf;

public static class TableExport
{
    public static byte[] Export(string folder)
    {
        var sources = new DataSources();
        foreach (var field in typeof(DataSources).GetFields())
        {
            var rowType = field.FieldType.GetGenericArguments()[0];
            string sheet = Path.Combine(folder, rowType.Name + ".csv");
            if (!File.Exists(sheet))
                continue;
            var rows = (IList)Activator.CreateInstance(field.FieldType);
            var getData = rowType.GetMethod("GetData", new[] { typeof(DataRow) });
            object reader = Activator.CreateInstance(rowType);
            foreach (DataRow row in Fill(rowType, File.ReadAllText(sheet)).Rows)
                rows.Add(getData.Invoke(reader, new object[] { row }));
            field.SetValue(sources, rows);
        }
        using (var stream = new MemoryStream())
        {
            Serializer.Serialize(stream, sources);
            return stream.ToArray();
        }
    }

    public static void Run(string folder)
    {
        File.WriteAllBytes(Path.Combine(folder, "DataSources.bytes"), Export(folder));
    }

    /// <summary>A column typed as the table's field of its name; a list column stays a string.</summary>
    static DataTable Fill(Type rowType, string csv)
    {
        var lines = ReadCsv(csv);
        var table = new DataTable(rowType.Name);
        foreach (string name in lines[0])
        {
            var type = rowType.GetField(name)?.FieldType ?? typeof(string);
            table.Columns.Add(name, type.IsArray ? typeof(string) : type);
        }
        for (int i = 1; i < lines.Count; i++)
        {
            var row = table.NewRow();
            for (int c = 0; c < table.Columns.Count; c++)
            {
                var type = table.Columns[c].DataType;
                string cell = c < lines[i].Count ? lines[i][c] : "";
                if (type == typeof(string))
                    row[c] = cell;
                else if (cell != "")
                    row[c] = Convert.ChangeType(cell, type, CultureInfo.InvariantCulture);
            }
            table.Rows.Add(row);
        }
        return table;
    }

    /// <summary>Rows of cells; a cell in double quotes may hold commas, and "" is a quote.</summary>
    static List<List<string>> ReadCsv(string csv)
    {
        var lines = new List<List<string>>();
        var cells = new List<string>();
        var cell = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < csv.Length; i++)
        {
            char ch = csv[i];
            if (quoted)
            {
                if (ch != '"') cell.Append(ch);
                else if (i + 1 < csv.Length && csv[i + 1] == '"') cell.Append(csv[++i]);
                else quoted = false;
            }
            else if (ch == '"') quoted = true;
            else if (ch == ',') { cells.Add(cell.ToString()); cell.Clear(); }
            else if (ch == '\n')
            {
                cells.Add(cell.ToString()); cell.Clear();
                lines.Add(cells);
                cells = new List<string>();
            }
            else if (ch != '\r') cell.Append(ch);
        }
        if (cell.Length > 0 || cells.Count > 0)
        {
            cells.Add(cell.ToString());
            lines.Add(cells);
        }
        return lines;
    }
}
