// Stand-in for the Fungus package's Localization component: keeps the active language.
using UnityEngine;

namespace Fungus
{
    public class Localization : MonoBehaviour
    {
        protected string activeLanguage = "";

        public virtual string ActiveLanguage
        {
            get { return activeLanguage; }
        }

        public virtual void SetActiveLanguage(string languageName, bool forceUpdateSceneText = false)
        {
            activeLanguage = languageName;
        }
    }
}
