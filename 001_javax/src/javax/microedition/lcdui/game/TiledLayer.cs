/*
 * Tiled grid layer whose constructor ignores its grid, image and tile sizes. Every query returns
 * 0, and paint and every setter do nothing, so no cells or tiles are stored.
 */
namespace javax.microedition.lcdui.game
{
	public class TiledLayer : Layer
	{
		public TiledLayer(int columns, int rows, Image image, int tileWidth, int tileHeight)
		{
		}

		public int createAnimatedTile(int staticTileIndex)
		{
			return 0;
		}

		public void fillCells(int col, int row, int numCols, int numRows, int tileIndex)
		{
		}

		public int getAnimatedTile(int animatedTileIndex)
		{
			return 0;
		}

		public int getCell(int col, int row)
		{
			return 0;
		}

		public int getCellHeight()
		{
			return 0;
		}

		public int getCellWidth()
		{
			return 0;
		}

		public int getColumns()
		{
			return 0;
		}

		public int getRows()
		{
			return 0;
		}

		/// <summary>
		/// Fills Layer's abstract paint with an empty body, so drawing this layer puts nothing on
		/// the Graphics.
		/// </summary>
		public override void paint(Graphics g)
		{
		}

		public void setAnimatedTile(int animatedTileIndex, int staticTileIndex)
		{
		}

		public void setCell(int col, int row, int tileIndex)
		{
		}

		public void setStaticTileSet(Image image, int tileWidth, int tileHeight)
		{
		}
	}
}
