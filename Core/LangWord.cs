using System.Collections.Generic;

// The word table of a language: one row a word, with its id, its group and its texts.
public class LangWord
{
	public class Row
	{
		public int id;

		public string group;

		public Dictionary<string, string> texts;

		public string GetText(string key)
		{
			return this.texts[key];
		}
	}

	public ExcelData data;

	public List<Row> rows;

	public LangWord(string path)
	{
		this.data = new ExcelData(path);
	}

	public void Init()
	{
		if (this.rows != null)
		{
			return;
		}
		this.rows = new List<Row>();
		foreach (Dictionary<string, string> dict in this.data.BuildList())
		{
			this.rows.Add(new Row
			{
				id = dict["id"].ToInt(),
				group = dict["group"],
				texts = dict
			});
		}
	}
}
