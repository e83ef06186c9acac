using I2.Loc;
using UnityEngine;

/// <summary>
/// This class can be used to Get Terms at runtime from scripts.
/// This method avoids the need to include a serialized Term all the time,
/// and also provides type cheking to avoid typos.
/// 
/// The only disatvantage of this class is when the Localization script is copied to other project/games,
/// the terms below will be missing.
/// 
/// When using this script in another game, or if the list of terms should be changed,
/// you can use the Script Genetarion wizard in the Unlocalized scene, to rebuild these terms.
/// </summary>

namespace I2.Loc
{
	/// <summary>
	/// Typed accessors for localization terms. Each property looks up its term on every call, so it
	/// follows the current language.
	/// </summary>
	public static class ScriptLocalization
	{
		/// <summary>
		/// Forwards every option to LocalizationManager.GetTranslation. By default it fixes
		/// right-to-left text, sets no line-length limit and applies no parameters.
		/// </summary>
		public static string Get ( string Term, bool FixForRTL=true, int maxLineLengthForRTL=0, bool ignoreRTLnumbers=true, bool applyParameters=false, GameObject localParametersRoot=null, string overrideLanguage=null ) { return LocalizationManager.GetTranslation (Term, FixForRTL, maxLineLengthForRTL, ignoreRTLnumbers, applyParameters, localParametersRoot, overrideLanguage); }

		/// <summary>
		/// Property names use underscores where the term key has a space. The string passed in must
		/// match the term key exactly.
		/// </summary>
		public static string INVERT_CONTROLS { get { return Get ("INVERT CONTROLS"); } }
		public static string PAUSE_TITLE { get { return Get ("PAUSE TITLE"); } }
		public static string SETTINGS { get { return Get ("SETTINGS"); } }
		public static string TUTORIAL_EXTRA { get { return Get ("TUTORIAL EXTRA"); } }
		public static string TUTORIAL_JUMP { get { return Get ("TUTORIAL JUMP"); } }
		public static string TUTORIAL_PLATFORM { get { return Get ("TUTORIAL PLATFORM"); } }
		public static string TUTORIAL_SPIKES { get { return Get ("TUTORIAL SPIKES"); } }
		public static string TUTORIAL_WALLJUMP { get { return Get ("TUTORIAL WALLJUMP"); } }
		public static string PROGRESSION { get { return Get ("PROGRESSION"); } }

	}
}
