// Stand-in for the I2 Localization library (not available here): the component that shows a term
// in the Text on its object.
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    /// <summary>
    /// Sets the Text on its own object to its term's translation, parameters applied, when
    /// enabled, when the term changes and when everything is re-localized.
    /// </summary>
    public class Localize : MonoBehaviour
    {
        [SerializeField]
        string mTerm;

        public string Term
        {
            get { return mTerm; }
            set { SetTerm(value); }
        }

        public void SetTerm(string primary)
        {
            mTerm = primary;
            OnLocalize();
        }

        void OnEnable()
        {
            OnLocalize();
        }

        /// <summary>
        /// An unknown term leaves the text as it is.
        /// </summary>
        public void OnLocalize()
        {
            Text text = GetComponent<Text>();
            string translation = LocalizationManager.GetTranslation(mTerm, applyParameters: true);
            if (text && translation != null)
                text.text = translation;
        }
    }
}
