using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

/// <summary>
/// Reads a CSV table from Resources (a TextAsset, e.g. Resources/monsters.csv for "monsters").
/// The first line is the header; every later non-blank line becomes one row, a dictionary from
/// column name to cell. A cell that parses as an integer is a boxed int, one that parses as a
/// number a boxed float, a blank one "", and anything else the string. So a value read with a
/// (float) cast must be written with a decimal point, e.g. 150.0.
/// </summary>
public class CSVReader
{
	// Commas outside double quotes split cells; line breaks of any kind split lines.
	static readonly Regex SPLIT_RE = new Regex(",(?=(?:[^\"]*\"[^\"]*\")*(?![^\"]*\"))");
	static readonly Regex LINE_SPLIT_RE = new Regex("\r\n|\n\r|\n|\r");
	static readonly char[] TRIM_CHARS = { '"', ' ', '\t', '\uFEFF' };

	public static List<Dictionary<string, object>> Read(string file)
	{
		var list = new List<Dictionary<string, object>>();
		TextAsset data = Resources.Load(file) as TextAsset;
		if (data == null) {
			Debug.Log("CSVReader: no table " + file);
			return list;
		}

		var lines = LINE_SPLIT_RE.Split(data.text);
		if (lines.Length < 1) return list;

		var header = SPLIT_RE.Split(lines[0]);
		for (int h = 0; h < header.Length; h++) {
			header[h] = header[h].Trim(TRIM_CHARS);
		}

		for (int i = 1; i < lines.Length; i++) {
			// Lines with no value at all (blank, or only commas) are not rows.
			if (lines[i].Replace(",", "").Trim(TRIM_CHARS) == "") continue;

			var values = SPLIT_RE.Split(lines[i]);
			var entry = new Dictionary<string, object>();
			for (int j = 0; j < header.Length; j++) {
				// A row shorter than the header gets "" for its missing cells.
				string value = j < values.Length ? values[j].Trim(TRIM_CHARS).Replace("\"\"", "\"") : "";
				object finalvalue = value;
				int n;
				float f;
				if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out n)) {
					finalvalue = n;
				} else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) {
					finalvalue = f;
				}
				entry[header[j]] = finalvalue;
			}
			list.Add(entry);
		}
		return list;
	}
}
