/*
 * Colours go by the type's name, so any type with a listed name draws the same colour, and every
 * other name draws black.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dungen
{
	// Draws the map into a texture, a pixel a cell, and shows it in the preview image.
	public class Converter_Texture : MapConverter
	{
		public RawImage imagePreview;

		public override void Convert (MapData data)
		{
			Texture2D tex = new Texture2D (data.size_X, data.size_Y);
			// A texture's origin is its lower-left corner, so map row 0 becomes the bottom line of
			// pixels.
			for (int col = 0; col < data.size_X; col++)
				for (int row = 0; row < data.size_Y; row++)
					tex.SetPixel (col, row, GetColor (data.cellsOnMap [col, row].type));
			// Apply sends the set pixels to the GPU before the image shows them.
			tex.Apply ();
			imagePreview.texture = tex;
		}

		public static Color GetColor (CellType type)
		{
			switch (type.name)
			{
			case "Path":
				return new Color (0.9f, 0.85f, 0.7f);
			case "Wall":
				return new Color (0.35f, 0.3f, 0.3f);
			case "Frame":
				return new Color (0.2f, 0.2f, 0.35f);
			case "Entrance":
				return new Color (0.2f, 0.8f, 0.2f);
			case "Exit":
				return new Color (0.9f, 0.2f, 0.2f);
			case "Door":
				return new Color (0.6f, 0.4f, 0.1f);
			default:
				return new Color (0f, 0f, 0f);
			}
		}
	}
}
