using System.Xml.Serialization;

/// <summary>
/// One board: Sets holds the cell values row by row, comma-separated, a blank for a hole;
/// createSeq the cells in the order the board was made, so its last is the first tap.
/// </summary>
public class LevelData {
	[XmlAttribute] public int moves;
	[XmlAttribute] public int rows;
	[XmlAttribute] public int cols;
	[XmlAttribute] public string Sets;
	[XmlAttribute] public string createSeq;
}
