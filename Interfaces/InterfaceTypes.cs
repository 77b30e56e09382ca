using System;

// Types of the wider game that these interfaces name; nothing here uses their members.
[AttributeUsage(AttributeTargets.All)]
public class AuthorAttribute : Attribute
{
	public AuthorAttribute(string name)
	{
	}
}

public class PathProgress
{
}

public interface IPathfindGrid
{
}

public class Card
{
}

public class Point
{
}

public class UINote
{
}

public class Recipe
{
}

public class RenderRow
{
}

public class RenderParam
{
}
