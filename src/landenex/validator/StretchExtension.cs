/*
 * Maps a Stretch value to the ImageFit named in its ImageFitAttribute, for example FILL to
 * VARIABLE_ASPECT_RATIO_FIT.
 */
using landenex.ooxlib.compat;

namespace landenex.validator
{
	public static class StretchExtension
	{
		public static Def.ImageFit toItemEnumValue(this Def.Stretch value)
		{
			return EnumAttributeHelper.GetAttribute<Def.Stretch, Stretches.ImageFitAttribute>(value).Value;
		}
	}
}
