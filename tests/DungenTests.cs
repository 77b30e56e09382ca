/*
 * Tests the dungeon generator at two levels: whole maps made by the named profiles, and single
 * MethodLibrary steps run on small maps drawn as strings. Map builds those grids and Types
 * flattens a map for comparison. Every check on connectivity goes through
 * DunGen.pathfinder.FindPath, which these tests expect to return 0 when no route exists and a
 * positive count otherwise. The constructor calls DunGen.Init before each test.
 */
using System.Collections.Generic;
using System.Linq;
using Dungen;
using Example;
using UnityEngine;
using Xunit;

public class DungenTests
{
	public DungenTests()
	{
		DunGen.Init();
	}

	// A hand-made map, top row first: '#' wall, '.' path, ' ' abyss.
	static MapData Map(params string[] rows)
	{
		MapData data = new MapData();
		data.Prepare(null, rows[0].Length, rows.Length);
		foreach (Cell cell in data.cellsOnMap)
		{
			// Rows are written top first, but cell.y counts up from the bottom, so the row index
			// is flipped. In a three-row map, y = 0 reads rows[2] and y = 2 reads rows[0].
			char c = rows[rows.Length - 1 - cell.y][cell.x];
			cell.type = c == '#' ? CellType.Wall : (c == '.' ? CellType.Path : CellType.Abyss);
		}
		return data;
	}

	/// <summary>
	/// Joins every cell's type name, in cellsOnMap order, into one string, so two whole maps
	/// compare with a single Equal.
	/// </summary>
	static string Types(MapData data) => string.Join(",", data.cellsOnMap.Cast<Cell>().Select(c => c.type.name));

	[Theory]
	[InlineData("RoundRooms")]
	[InlineData("SimpleRoom")]
	[InlineData("StickBiome")]
	[InlineData("StickDungeon")]
	public void EachProfileGivesAValidMap(string name)
	{
		MapData data = Scenes.DungenProfile(name).Generate(11);
		Assert.Equal(CellType.Entrance, data.entrance.type);
		Assert.Equal(CellType.Exit, data.exit.type);
		// A positive FindPath result means the generated entrance and exit are connected.
		Assert.True(DunGen.pathfinder.FindPath(data.entrance, data.exit) > 0);
	}

	[Fact]
	public void ThePreviewShowsSeedZeroThenTheSlidersSeed()
	{
		TestDunGen test = Scenes.DungenScene("StickBiome");
		Engine.RunFrames(1);
		Assert.Equal("0", test.text.text);
		Texture first = test.imagePreview.texture;
		// A slider value of 3.7 shows the seed "3", so the fractional part is dropped. The preview
		// must get a new texture object, at least 30 pixels wide, rather than repaint the old one.
		test.OnSliderChange(3.7f);
		Assert.Equal("3", test.text.text);
		Assert.NotSame(first, test.imagePreview.texture);
		Assert.True(test.imagePreview.texture.width >= 30);
	}

	[Fact]
	public void ARoomGivesItsInteriorAndItsCellsByAWall()
	{
		MapData data = Map("         ", "         ", "         ", "         ", "         ", "         ", "         ");
		MethodLibrary.CreateRoomAt(data, CellType.Wall, CellType.Path, 1, 1, 3, 2, 1);
		Room room = data.rooms.Single();
		List<Cell> inside = room.GetCellsInRoom(data);
		// With these arguments, CreateRoomAt gives 5 × 3 = 15 interior cells, all Path, and puts
		// exactly one Door on the whole map.
		Assert.Equal(5 * 3, inside.Count);
		Assert.All(inside, c => Assert.Equal(CellType.Path, c.type));
		Assert.Equal(1, data.cellsOnMap.Cast<Cell>().Count(c => c.type == CellType.Door));
		foreach (Cell c in inside)
			c.walls.Add(Dir.N);
		inside[0].isOccupied = true;
		Cell free = room.GetRandomUnoccupiedCellByWall(50);
		Assert.True(free.CanOccupy);
	}

	[Fact]
	public void TheSameSeedGivesTheSameMap()
	{
		MapGenerator profile = Scenes.DungenProfile("RoundRooms");
		Assert.Equal(Types(profile.Generate(42)), Types(profile.Generate(42)));
		// Two runs with seed 42 must match cell for cell, and seed 43 must give a different
		// layout.
		Assert.NotEqual(Types(profile.Generate(42)), Types(profile.Generate(43)));
	}

	[Fact]
	public void NoPathCrossesAClosedWall()
	{
		MapData data = Map("..#..", "..#..", "..#..");
		// The wall column at x = 2 splits the 5×3 map, so there is no route and FindPath gives 0.
		// Turning (2,1) into a Door gives 6, the 4 + 2 steps from (0,0) to (4,2).
		Assert.Equal(0, DunGen.pathfinder.FindPath(data.cellsOnMap[0, 0], data.cellsOnMap[4, 2]));
		data.cellsOnMap[2, 1].type = CellType.Door;
		Assert.Equal(6, DunGen.pathfinder.FindPath(data.cellsOnMap[0, 0], data.cellsOnMap[4, 2]));
	}

	[Fact]
	public void SmallRoomsGoIsolatedAreasJoinAndLoneWallsFall()
	{
		// The rows are flipped into y, so (1,1) is the lone '.' in the fifth row, (1,4) and (5,3)
		// lie in the two 2×2 rooms, and (8,0) is the single '#' at the bottom right.
		MapData data = Map("#######  ", "#..#..#  ", "#..#..#  ", "#######  ", "#.#      ", "###     #");
		MethodLibrary.RemoveSmallRooms(data, CellType.Path, CellType.Wall, 2);
		// The one-cell area at (1,1) is filled with Wall, while the four-cell room around (1,4)
		// stays Path.
		Assert.Equal(CellType.Wall, data.cellsOnMap[1, 1].type);
		Assert.Equal(CellType.Path, data.cellsOnMap[1, 4].type);

		MethodLibrary.ConnectIsolatedAreas(data, CellType.Path);
		// After ConnectIsolatedAreas, the two rooms that the middle wall column split must be
		// joined.
		Assert.True(DunGen.pathfinder.FindPath(data.cellsOnMap[1, 4], data.cellsOnMap[5, 3]) > 0);

		// The isolated wall at (8,0) and the walled-in cell at (1,1) become Abyss. The outline
		// corner at (0,5) stays Wall.
		MethodLibrary.ConvertUnreachableCells(data, CellType.Wall, CellType.Abyss);
		Assert.Equal(CellType.Abyss, data.cellsOnMap[8, 0].type);
		Assert.Equal(CellType.Abyss, data.cellsOnMap[1, 1].type);
		Assert.Equal(CellType.Wall, data.cellsOnMap[0, 5].type);
	}

	[Fact]
	public void FinalizeRecordsWallsAndOccupiesCellsBesideTheEntrance()
	{
		MapGenerator profile = Scenes.DungenProfile("SimpleRoom");
		MapData data = profile.Generate(5);
		Cell entrance = data.entrance;
		// Every neighbour of the entrance must be occupied once Generate finishes.
		Assert.All(data.GetNeighbors(entrance), c => Assert.True(c.isOccupied));
		Cell corner = data.rooms[0].GetCellsInRoom(data)[0];
		// The first interior cell of the first room records south and west walls but no east wall.
		// No block cell anywhere may keep a wall entry.
		Assert.Contains(Dir.S, corner.walls);
		Assert.Contains(Dir.W, corner.walls);
		Assert.DoesNotContain(Dir.E, corner.walls);
		Assert.DoesNotContain(data.cellsOnMap.Cast<Cell>(), c => c.IsBlock && c.walls.Count > 0);
	}

	[Fact]
	public void AProfilesRandomHeightVaries()
	{
		MapGenerator profile = Scenes.DungenProfile("StickBiome");
		// A randomSize of (0, 8) lets the height vary across seeds 1 to 8 while every width stays
		// 30.
		profile.randomSize = new Vector2Int(0, 8);
		List<MapData> maps = Enumerable.Range(1, 8).Select(seed => profile.Generate(seed)).ToList();
		Assert.All(maps, m => Assert.Equal(30, m.size_X));
		Assert.True(maps.Select(m => m.size_Y).Distinct().Count() > 1);
	}
}
