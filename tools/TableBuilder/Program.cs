// Builds the table files src/Resources/Binary/NAME.bytes from the row listings NAME.tsv beside them:
// protobuf-net serialisations of the row arrays, made from the game's own row classes.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

public static class Program
{
    /// <summary>TableBuilder.exe [DIR] (default src/Resources/Binary): one .bytes per .tsv.</summary>
    public static int Main(string[] args)
    {
        string dir = args.Length > 0 ? args[0] : Path.Combine("src", "Resources", "Binary");
        // Row and manager types are looked up in the assembly that defines ITableItem, so the
        // builder must reference the game's assembly.
        Assembly game = typeof(ITableItem).Assembly;
        // Only types whose direct base is one of the two generic managers count; a manager that
        // derives from another manager subclass is not found.
        var managers = game.GetTypes().Where(t => !t.IsAbstract && t.BaseType != null && t.BaseType.IsGenericType
            && (t.BaseType.GetGenericTypeDefinition() == typeof(TableManager<,>)
                || t.BaseType.GetGenericTypeDefinition() == typeof(TableManagerlong<,>)));
        foreach (string tsv in Directory.GetFiles(dir, "*.tsv"))
        {
            string name = Path.GetFileNameWithoutExtension(tsv);
            Type rowType = null;
            foreach (Type m in managers)
            {
                // The manager is created without running its constructor, so TableName sees only
                // default field values.
                object manager = FormatterServices.GetUninitializedObject(m);
                // A manager naming its table from a field set in its constructor (ARewardManager) gives null
                // here; its table is then the one named after its row type.
                string tableName = (string)m.GetMethod("TableName").Invoke(manager, null)
                    ?? m.BaseType.GetGenericArguments()[0].Name;
                // There is no break: when several managers name the same table, the last one found
                // sets the row type.
                if (tableName == name)
                    rowType = m.BaseType.GetGenericArguments()[0];
            }
            if (rowType == null)
            {
                Console.Error.WriteLine(name + ": no table manager names it");
                // The builder stops at the first unmatched listing; .bytes files already written
                // for earlier listings remain.
                return 1;
            }
            // Empty lines and lines starting with # are dropped before the header is taken, so
            // comments may sit above it; a listing with nothing left throws at lines[0].
            string[] lines = File.ReadAllLines(tsv).Where(l => l.Length > 0 && !l.StartsWith("#")).ToArray();
            string[] header = lines[0].Split('\t');
            Array rows = Array.CreateInstance(rowType, lines.Length - 1);
            for (int i = 1; i < lines.Length; i++)
            {
                object row = Activator.CreateInstance(rowType);
                string[] cells = lines[i].Split('\t');
                for (int j = 0; j < header.Length; j++)
                {
                    // Each header cell must be the exact name of a public field of the row type.
                    FieldInfo field = rowType.GetField(header[j]);
                    if (field == null)
                        throw new Exception(name + ": " + rowType.Name + " has no field " + header[j]);
                    // A row shorter than the header gets "" for each missing cell; Convert keeps
                    // that for strings and arrays, but it fails to parse as a number.
                    field.SetValue(row, Convert(j < cells.Length ? cells[j] : "", field.FieldType));
                }
                rows.SetValue(row, i - 1);
            }
            using (FileStream stream = File.Create(Path.Combine(dir, name + ".bytes")))
                ProtoBuf.Serializer.NonGeneric.Serialize(stream, rows);
            Console.WriteLine(name + ": " + rows.Length + " rows of " + rowType.Name);
        }
        return 0;
    }

    /// <summary>
    /// Converts one cell according to the field's type. For an int[] field, "4,5,6" becomes {4, 5,
    /// 6} and an empty cell becomes a zero-length array. SmartInt goes through int.Parse, and other
    /// types use ChangeType with the invariant culture, so "1.5" reads the same under any locale.
    /// </summary>
    private static object Convert(string cell, Type type)
    {
        if (type == typeof(string))
            return cell;
        if (type == typeof(SmartInt))
            return (SmartInt)int.Parse(cell, CultureInfo.InvariantCulture);
        if (type.IsArray)
        {
            string[] parts = cell.Length == 0 ? new string[0] : cell.Split(',');
            Array array = Array.CreateInstance(type.GetElementType(), parts.Length);
            for (int i = 0; i < parts.Length; i++)
                array.SetValue(Convert(parts[i], type.GetElementType()), i);
            return array;
        }
        return System.Convert.ChangeType(cell, type, CultureInfo.InvariantCulture);
    }
}
