/*
 * Describes a dungeon room, either as a rectangle with inclusive corner coordinates or as a
 * freeform list of cells. For rectangles the cell list is filled lazily from the map.
 * GetCellsInRoom must run before ListCellsByWall on a square room, because the latter reads only
 * the cached list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Dungen{
	public class Room {
		public enum RoomType 
		{
			Square,
			Freeform,
			NONE
		}
		public RoomType type;

		public int x = 0;
		public int maxX  = 0;
		public int y = 0;
		public int maxY  = 0;
		public int width = 0;
		public int height = 0;

		private List<Cell> cellsInRoom = new List<Cell>();
		public Room() { }
		public void Init(int start_X, int start_Y, int end_X, int end_Y) {
			x = start_X;
			y = start_Y;
			maxX = end_X;
			maxY = end_Y;
			type = RoomType.Square;
			// Bounds are inclusive, so x=2 and maxX=5 give a width of 4.
			width = maxX+1 - x;
			height = maxY+1 - y;
		}
		public void Init(List<Cell> cells){
			type = RoomType.Freeform;
			cellsInRoom = cells;
		}
		public List<Cell> GetCellsInRoom(MapData mapData){
			// Any nonempty list, whether set by Init or by an earlier call, is returned without
			// rereading the map.
			if(cellsInRoom != null && cellsInRoom.Count > 0){
				return cellsInRoom;
			}
			if(type == RoomType.Square) {
				cellsInRoom = new List<Cell>();
				// The loops skip the border rows and columns, so x=0, maxX=4 yields only interior
				// columns 1 to 3.
				for(int j = y+1; j < maxY; j++){
					for(int k = x+1; k < maxX; k++){
						cellsInRoom.Add(mapData.cellsOnMap[k,j]);
					}
				}
				return cellsInRoom;
			}
			return new List<Cell>();
		}
		/// <summary>
		/// Returns null when none of the tries draws a cell that can be occupied.
		/// </summary>
		public Cell GetRandomUnoccupiedCellByWall(int tries = 10){
			List<Cell> cells = ListCellsByWall();
			for(int i = 0 ; i < tries; i++){
				Cell thisCell = cells.RandomItem();
				if(thisCell.CanOccupy)
					return thisCell;
			}
			return null;
		}

		public List<Cell> ListCellsByWall(){
			List<Cell> cells = new List<Cell>();
			foreach(Cell c in cellsInRoom){
				if(c.walls.Count > 0)
					cells.Add(c);
			}
			return cells;
		}

		public static System.Func<Room> CreateRoom = ()=>{
			return new Room();
		};

	}

}
