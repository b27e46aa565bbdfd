using System.Drawing;

using O2S.Components.PDF4NET.Graphics;
using O2S.Components.PDF4NET.Graphics.Shapes;

namespace Taltezo.HmiLib.PdfReport.Element
{
	/// <summary>
	/// A paragraph element that takes care of +1 indented paragraphs
	/// </summary>
	public class BulletListElement : ParagraphElement, IOwner
	{
		private const float BULLET_MARGIN_VERTICAL = 10f;
		private const float BULLET_MARGIN_HORIZONTAL = 15f;
		private const float BULLET_SIZE = 5f;
		/// <summary>
		/// The bullet square sits 2.5 units in from the top-left corner of its row.
		/// </summary>
		private const float BULLET_OFFSET = (BULLET_SIZE / 2f);
		private readonly ParagraphCollection _bulletList;

		/// <summary>
		/// Initializes a new instance of the <see cref="BulletListElement"/> class.
		/// </summary>
		public BulletListElement(Paragraph owner, int index)
			: base(owner, index)
		{
			_bulletList = new ParagraphCollection(this);
		}

		/// <summary>
		/// Gets the maximum space available on this page element
		/// </summary>
		public SizeF MaxSpace
		{
			get
			{
				SizeF result = OwnerParagraph.MaxSpace;
				// The bullet indent is taken off the width so nested paragraphs wrap inside the
				// indented column.
				return new SizeF(result.Width - Margin.Horizontal - BULLET_MARGIN_HORIZONTAL,
								 result.Height - Margin.Vertical);
			}
		}

		/// <summary>
		/// Pixel height of the underlying Paragraph
		/// </summary>
		public override float Height
		{
			get
			{
				float result = 0f;
				// Each row is at least BULLET_SIZE high. An empty list still takes up
				// BULLET_MARGIN_VERTICAL. For example, rows of height 3 and 12 give 5 + 12 = 17,
				// plus Margin.Vertical.
				if(_bulletList.Count > 0)
				{
					foreach (var paragraph in _bulletList)
					{
						result += System.Math.Max(paragraph.Height, BULLET_SIZE);
					}
				}
				else
				{
					result = BULLET_MARGIN_VERTICAL;
				}
				return result + Margin.Vertical;
			}
		}

		/// <summary>
		/// Adds a new line to the inner paragraph
		/// </summary>
		public Paragraph AddBullet()
		{
			return _bulletList.AddNewParagraph();
		}

		/// <summary>
		/// Renders this Element
		/// </summary>
		public override void Render(PDFCanvas canvas, RectangleF bounds)
		{
			RectangleF elementBounds = ElementBounds(bounds);
			RectangleF paragraphBounds = elementBounds;
			paragraphBounds.X += BULLET_MARGIN_HORIZONTAL;
			paragraphBounds.Width -= BULLET_MARGIN_HORIZONTAL;
			var brush = new PDFBrush((PDFColor)Forecolour);
			foreach (var paragraph in _bulletList)
			{
				canvas.DrawRectangle(brush, BulletOutline(elementBounds));
				paragraph.Render(canvas, paragraphBounds);
				// This must use the same per-row rule as Height, so the rendered rows match the
				// measured height.
				float offset = System.Math.Max(paragraph.Height, BULLET_SIZE);
				elementBounds = OffsetRectangle(elementBounds, offset);
				// The paragraph keeps its indented X and follows the bullet row down the page.
				paragraphBounds.Y = elementBounds.Y;
				paragraphBounds.Height = elementBounds.Height;
			}
		}

		private static RectangleF BulletOutline(RectangleF bulletBounds)
		{
			return new RectangleF(bulletBounds.X + BULLET_OFFSET, bulletBounds.Y + BULLET_OFFSET, BULLET_SIZE, BULLET_SIZE);
		}

		private static RectangleF OffsetRectangle(RectangleF candidate, float offset)
		{
			candidate.Y += offset;
			// Height shrinks by as much as Y grows, so the bottom edge stays fixed. Nothing clamps
			// it at zero.
			candidate.Height -= offset;
			return candidate;
		}
	}
}
