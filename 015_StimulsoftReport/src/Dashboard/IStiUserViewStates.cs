/*
 * Contract for an element that keeps a list of user view states and the key of the selected one.
 * The selection is switched by key, and the state is saved to or loaded from a JSON object.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Stimulsoft.Report.Dashboard;

public interface IStiUserViewStates
{
    #region Properties
    public List<StiUserViewState> UserViewStates { get; set; }

    public string SelectedViewStateKey { get; set; }
    #endregion

    #region Methods
    public void SwitchSelectedViewState(string newKey);
    public JObject SaveToJsonForViewState();
    public void LoadFromJsonForViewState(JObject jObject);
    #endregion
}
