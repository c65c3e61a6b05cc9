using UnityEngine;

namespace Lean.Localization
{
	/// <summary>This attribute lets you display a set of localization phrase names as a drop down in the inspector.</summary>
	public class LeanPhraseNameAttribute : PropertyAttribute
	{
	}
}
