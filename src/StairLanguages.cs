/*
 * Splits one multilingual JSON string into six per-language objects, keyed FR, NL, EN, DE, ES and
 * RO. Each object parses its own fragment and keeps a description plus a flag that is true
 * whenever it was given a non-empty fragment. ReturnComponentDescription picks the object for the
 * requested language, and where that flag is false it returns a fixed placeholder instead of the
 * description.
 */
using System;
using UnityEngine;
using SimpleJSON;

namespace Dalnolor
{
    public class StairLanguages
    {
        private LanguageFR languageFR;
        private LanguageNL languageNL;
        private LanguageEN languageEN;
        private LanguageDE languageDE;
        private LanguageES languageES;
        private LanguageRO languageRO;


        /// <summary>
        /// With a null or empty string no language object is created and all six fields stay null,
        /// so ReturnComponentDescription then has nothing to read.
        /// </summary>
        public StairLanguages(string stringJson)
        {
            if (!string.IsNullOrEmpty(stringJson))
            {
                // Removes every backslash before parsing, so escaped quotes become plain ones; for
                // example {\"FR\":{}} becomes {"FR":{}}. Backslashes inside the text values are
                // removed as well.
                string sanitizedStringJson = stringJson.Replace("\\", string.Empty);
                var jsonParsed = JSON.Parse(sanitizedStringJson);
                // Each language node is turned back into JSON text and parsed again by its own
                // class.
                this.languageFR = new LanguageFR(jsonParsed["FR"].ToString());
                this.languageNL = new LanguageNL(jsonParsed["NL"].ToString());
                this.languageEN = new LanguageEN(jsonParsed["EN"].ToString());
                this.languageDE = new LanguageDE(jsonParsed["DE"].ToString());
                this.languageES = new LanguageES(jsonParsed["ES"].ToString());
                this.languageRO = new LanguageRO(jsonParsed["RO"].ToString());
            }
        }

        public LanguageFR LanguageFR
        {
            get { return this.languageFR; }
        }

        /// <summary>
        /// The Has flag only tells whether a non-empty fragment was passed, not whether it
        /// contained a "description" key, so a true flag can still return a null description.
        /// Language values outside the six cases get the placeholder " a ".
        /// </summary>
        public string ReturnComponentDescription(Enums.LanguageName currentLanguage)
        {
            string availableDescription;

            switch (currentLanguage)
            {
                case Enums.LanguageName.FR:
                    {
                        availableDescription = this.languageFR.HasFrLanguage ? this.languageFR.Description : "check fr";
                        break;
                    }
                case Enums.LanguageName.NL:
                    {
                        availableDescription = this.languageNL.HasNlLanguage ? this.languageNL.Description : "check NL";
                        break;
                    }
                case Enums.LanguageName.EN:
                    {
                        availableDescription = this.languageEN.HasEnLanguage ? this.languageEN.Description : "check EN";
                        break;
                    }
                case Enums.LanguageName.DE:
                    {
                        availableDescription = this.languageDE.HasDeLanguage ? this.languageDE.Description : "check DE";
                        break;
                    }
                case Enums.LanguageName.ES:
                    {
                        availableDescription = this.languageES.HasEsLanguage ? this.languageES.Description : "check ES";
                        break;
                    }
                case Enums.LanguageName.RO:
                    {

                        availableDescription = this.languageRO.HasRoLanguage ? this.languageRO.Description : "check RO";
                        break;
                    }

                default:
                    {
                        availableDescription = " a ";
                        break;
                    }
            }

            return availableDescription;
        }
    }
 

    /// <summary>
    /// French part: parses the fragment given for "FR"; the other five classes follow the same
    /// pattern for their keys.
    /// </summary>
    public class LanguageFR
    {
        private string description;
        private bool hasFrLanguage;
        
        public LanguageFR(string stringJson)
        {
            // Any non-empty fragment sets the flag, even one without a "description" key.
            if (!string.IsNullOrEmpty(stringJson))
            {
                var jsonParsed = JSON.Parse(stringJson);
                // The string cast gives the plain value, without JSON quoting.
                this.description = (string)jsonParsed["description"];
                this.hasFrLanguage = true;
            }
            else
            {
                this.hasFrLanguage = false;
            }
        }

        public string Description
        {
            get { return this.description; }
        }

        public bool HasFrLanguage
        {
            get { return this.hasFrLanguage; }
        }
       
    }

    /// <summary>
    /// Holds the "NL" fragment's description; hasNlLanguage is true only when a non-empty fragment
    /// was given.
    /// </summary>
    public class LanguageNL
    {
        private string description;
        private bool hasNlLanguage;
       
        public LanguageNL(string stringJson)
        {
            if (!string.IsNullOrEmpty(stringJson))
            {
                var jsonParsed = JSON.Parse(stringJson);
                this.description = (string)jsonParsed["description"];
                this.hasNlLanguage = true;
            }
            else
            {
                this.hasNlLanguage = false;
            }
        }

        public string Description
        {
            get { return this.description; }
        }

        public bool HasNlLanguage
        {
            get { return this.hasNlLanguage; }
        }
       
    }

    /// <summary>
    /// Holds the "EN" fragment's description, with the same non-empty rule for the flag.
    /// </summary>
    public class LanguageEN
    {
        private string description;
        private bool hasEnLanguage;
       
        public LanguageEN(string stringJson)
        {
            if (!string.IsNullOrEmpty(stringJson))
            {
                var jsonParsed = JSON.Parse(stringJson);
                this.description = (string)jsonParsed["description"];
                this.hasEnLanguage = true;
            }
            else
            {
                this.hasEnLanguage = false;
            }
        }

        public string Description
        {
            get { return this.description; }
        }

        public bool HasEnLanguage
        {
            get { return this.hasEnLanguage; }
        }
    }

    /// <summary>
    /// Holds the "DE" fragment's description, with the same non-empty rule for the flag.
    /// </summary>
    public class LanguageDE
    {
        private string description;
        private bool hasDeLanguage;
       
        public LanguageDE(string stringJson)
        {
            if (!string.IsNullOrEmpty(stringJson))
            {
                var jsonParsed = JSON.Parse(stringJson);
                this.description = (string)jsonParsed["description"];
                this.hasDeLanguage = true;
            }
            else
            {
                this.hasDeLanguage = false;
            }
        }

        public string Description
        {
            get { return this.description; }
        }

        public bool HasDeLanguage
        {
            get { return this.hasDeLanguage; }
        }
       
    }

    /// <summary>
    /// Holds the "ES" fragment's description, with the same non-empty rule for the flag.
    /// </summary>
    public class LanguageES
    {
        private string description;
        private bool hasEsLanguage;
        
        public LanguageES(string stringJson)
        {
            if (!string.IsNullOrEmpty(stringJson))
            {
                var jsonParsed = JSON.Parse(stringJson);
                this.description = (string)jsonParsed["description"];
                this.hasEsLanguage = true;
            }
            else
            {
                this.hasEsLanguage = false;
            }
        }

        public string Description
        {
            get { return this.description; }
        }

        public bool HasEsLanguage
        {
            get { return this.hasEsLanguage; }
        }
    }

    /// <summary>
    /// Holds the "RO" fragment's description, with the same non-empty rule for the flag.
    /// </summary>
    public class LanguageRO
    {
        private string description;
        private bool hasRoLanguage;
       
        public LanguageRO(string stringJson)
        {
            if (!string.IsNullOrEmpty(stringJson))
            {
                var jsonParsed = JSON.Parse(stringJson);
                this.description = (string)jsonParsed["description"];
                this.hasRoLanguage = true;
            }
            else
            {
                this.hasRoLanguage = false;
            }
        }

        public string Description
        {
            get { return this.description; }
        }

        public bool HasRoLanguage
        {
            get { return this.hasRoLanguage; }
        }
       
    }
}
