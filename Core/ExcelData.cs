using System.Collections.Generic;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

// A table from an .xlsx file: the first row holds the column keys, each later row becomes a
// dictionary holding every key ("" for an empty cell).
public class ExcelData
{
	public class Sheet
	{
		public List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
	}

	public string path;

	public Dictionary<string, Sheet> sheets = new Dictionary<string, Sheet>();

	public ExcelData(string path)
	{
		this.path = path;
	}

	public List<Dictionary<string, string>> BuildList()
	{
		Sheet sheet = new Sheet();
		using (FileStream stream = File.OpenRead(this.path))
		{
			ISheet source = new XSSFWorkbook(stream).GetSheetAt(0);
			DataFormatter formatter = new DataFormatter();
			IRow keys = source.GetRow(0);
			for (int i = 1; i <= source.LastRowNum; i++)
			{
				IRow row = source.GetRow(i);
				if (row == null)
				{
					continue;
				}
				Dictionary<string, string> dict = new Dictionary<string, string>();
				foreach (ICell key in keys)
				{
					ICell cell = row.GetCell(key.ColumnIndex);
					dict[key.StringCellValue] = ((cell == null) ? "" : formatter.FormatCellValue(cell));
				}
				sheet.list.Add(dict);
			}
		}
		this.sheets["_default"] = sheet;
		return sheet.list;
	}
}
