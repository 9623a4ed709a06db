/*
 * Provides the image item API, but the constructors and setters store nothing, and the getters and
 * layout overrides return null or zero, so no call changes the item.
 */
using System;
using java.lang;

namespace javax.microedition.lcdui
{
	public class ImageItem : Item
	{

		public ImageItem(java.lang.String label, Image img, int layout, java.lang.String altText)
		{}

		public ImageItem(java.lang.String label, Image image, int layout, java.lang.String altText, int appearanceMode)
		{}

		public java.lang.String getAltText()
		{return null;}

		public int getAppearanceMode()
		{return 0;}
		 
		public Image getImage()
		{return null;}
		 
		public override int getLayout()
		{return 0;}
		 
		public void setAltText(java.lang.String text)
		{}
		 
		public void setImage(Image img)
		{}
		 
		public override void setLayout(int layout)
		{}
	}
}
