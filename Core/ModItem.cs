using System.IO;
using UnityEngine;

// One file of a package, loaded once on first use and kept until ClearCache.
public class ModItem<T> where T : class
{
	public FileInfo fileInfo;

	// The file name without extension, its folder's name and that folder's parent's name.
	public string id;

	public string parent;

	public string parentParent;

	private T cache;

	public ModItem(FileInfo fileInfo)
	{
		this.fileInfo = fileInfo;
		this.id = Path.GetFileNameWithoutExtension(fileInfo.Name);
		this.parent = fileInfo.Directory.Name;
		this.parentParent = fileInfo.Directory.Parent.Name;
	}

	public T GetObject(object option = null)
	{
		if (this.cache == null && typeof(T) == typeof(Texture2D))
		{
			Texture2D tex = new Texture2D(2, 2);
			tex.LoadImage(File.ReadAllBytes(this.fileInfo.FullName));
			tex.name = this.id;
			this.cache = tex as T;
		}
		return this.cache;
	}

	public void ClearCache()
	{
		this.cache = null;
	}
}
