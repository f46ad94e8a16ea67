/*
 * Crops each bitmap Picasso loads to its centred square, freeing the source.
 */
using System;
using Android.Graphics;
using Square.Picasso;

namespace Elmerel
{
	/// <summary>
	/// Crops an image to the largest centred square.
	/// </summary>
	public class CropSquareTransformation : Java.Lang.Object, ITransformation
	{
		public Bitmap Transform(Bitmap source)
		{
			int size = Math.Min(source.Width, source.Height);
			// A 400×300 bitmap gives size 300, x 50, y 0.
			int x = (source.Width - size) / 2;
			int y = (source.Height - size) / 2;
			Bitmap result = Bitmap.CreateBitmap(source, x, y, size, size);
			// A source that is already square may come back unchanged, and it must not be recycled
			// then.
			if (result != source)
			{
				source.Recycle();
			}
			return result;
		}

		public string Key
		{
			get { return "square()"; }
		}
	}
}
