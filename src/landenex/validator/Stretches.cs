using landenex.ooxlib.compat;

namespace landenex.validator
{
	/// <summary>
	/// Attributes of <c>Def.Stretch</c>.
	/// </summary>
	public class Stretches
	{
		/// <summary>
		/// The image fit that a stretch value stands for; read by StretchExtension.toItemEnumValue.
		/// </summary>
		public class ImageFitAttribute : System.Attribute, EnumAttribute<Def.ImageFit>
		{
			public Def.ImageFit Value { get; private set; }
			public ImageFitAttribute(Def.ImageFit value)
			{
				Value = value;
			}
		}
	}
}
