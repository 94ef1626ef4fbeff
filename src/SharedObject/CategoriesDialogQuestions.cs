/*
 * Shared lookup, created on first use, from a category key such as "action" to the French phrase
 * used for it in dialog questions. The private constructor fills in three entries.
 */
using System.Collections.Generic;

namespace Common.SharedObject
{
    public class CategoriesDialogQuestions
    {
        private static CategoriesDialogQuestions instance;

        public Dictionary<string, string> Entities { get; set; }

        public  static CategoriesDialogQuestions Instance
        {
            get
            {
                // Created on the first read. Entities is public and settable, so every caller sees
                // and can change the same dictionary.
                if (instance == null)
                {
                    instance = new CategoriesDialogQuestions();
                }
                return instance;
            }
         }

        private CategoriesDialogQuestions()
        {
            Entities = new Dictionary<string, string>();

            Entities.Add("action", "les films d'action");
            Entities.Add("comédie", "les films de comédie");
            Entities.Add("romance", "les films de romance");
        }
   }
}
