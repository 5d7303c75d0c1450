/*
 * Tags a property with the accessibility category by passing the fixed key "CatAccessibility" to
 * the base category attribute constructor.
 */
namespace DraveNix.Utilities.Windows.Forms
{
	/// <summary>
	/// <see cref="System.Windows.Forms.Control.AccessibilityObject"/>
	/// <see cref="System.Windows.Forms.AccessibleObject.Name"/>
	/// <see cref="System.Windows.Forms.AccessibleObject.Description"/>
	/// などに関わるプロパティであることを表す。
	/// </summary>
	public class AccessibilityWinFormsCategoryAttribute : WinFormsCategoryAttribute
	{

		#region ctor

		public AccessibilityWinFormsCategoryAttribute() : base("CatAccessibility")
		{
		}
		#endregion
	}
}
