namespace SharpSetup.Prerequisites.Base {
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Configuration of one prerequisite: its name and the texts supplied for it.
    /// </summary>
    [Serializable]
    public class PrerequisiteConfiguration {
        public PrerequisiteConfiguration() {
            Translations = new Dictionary<string, string>();
        }

        public string Name { get; set; }

        /// <summary>
        /// Texts by key, such as "Name_WillBeInstalled".
        /// </summary>
        public Dictionary<string, string> Translations { get; private set; }

        /// <summary>
        /// Returns the text supplied for the key, or the key itself when there is none.
        /// </summary>
        public string GetTranslationOrDefault(string key) {
            string text;
            return Translations.TryGetValue(key, out text) ? text : key;
        }
    }
}
