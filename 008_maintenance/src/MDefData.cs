/*
 * Holds one maintenance definition as plain strings, with a display name for each language keyed
 * by the language enum name.
 */
using System;
using System.Collections.Generic;

namespace MaintenanceApp
{
    public class MDefData
    {
        GeneralApp.LanguageType CurrentLanguage;
        public string Name
        {
            // The constructor adds one key per LanguageType name to Names, so this lookup succeeds
            // and returns an empty string until a name is filled in.
            get { return Names[CurrentLanguage.ToString()];  }
        }

        public MDefData (GeneralApp.LanguageType lang)
        {
            SetLang(lang);            
            Names = new Dictionary<string, string>();
            foreach (string lang_str in Enum.GetNames(typeof(GeneralApp.LanguageType)))
            {
                Names.Add(lang_str, "");
            }
            // These defaults stay in place until a stored definition overwrites them.
            FormulaType = FormulaReturnType.Number.ToString();
            Workflow = Workflow_type.NONE.ToString();
        }
        public void SetLang(GeneralApp.LanguageType lang)
        {
            CurrentLanguage = lang;
        }
        public string MaintenID;
        public Dictionary<string, string> Names;
        public string Note;
        public string Formula;
        public string FormulaType;
        public string Domain;
        public string nextactionFormula;
        public string NoChangeDays;
        public string CMMType;
        public string Active;
        public string Workflow;
    }   
} // end of namespace
