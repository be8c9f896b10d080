using System.Collections;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Helpers
{
    /// <summary>
    /// The conditions of the components that the designer's conditions editor edits at once: the
    /// editor works on a copy, which is given to each of the components when it is accepted.
    /// </summary>
    public static class StiConditionsHelper
    {
        #region Methods
        /// <summary>
        /// Returns a copy of the conditions of the first component that has conditions (an empty
        /// collection when none has); storage keeps the conditions that each such component has now.
        /// </summary>
        public static StiConditionsCollection GetConditions(StiComponentsCollection components, ref Hashtable storage)
        {
            if (storage == null)
                storage = new Hashtable();

            StiConditionsCollection conditions = null;
            foreach (StiComponent component in components)
            {
                if (!(component is IStiConditions conditionsComponent)) continue;

                storage[component] = conditionsComponent.Conditions;
                if (conditions == null)
                    conditions = (StiConditionsCollection)conditionsComponent.Conditions.Clone();
            }

            return conditions ?? new StiConditionsCollection();
        }

        /// <summary>
        /// Gives a copy of the edited conditions to each component whose conditions storage keeps.
        /// </summary>
        public static void SetConditions(StiComponentsCollection components, StiConditionsCollection conditions, Hashtable storage)
        {
            foreach (StiComponent component in components)
            {
                if (component is IStiConditions conditionsComponent && storage.ContainsKey(component))
                    conditionsComponent.Conditions = (StiConditionsCollection)conditions.Clone();
            }
        }
        #endregion
    }
}
