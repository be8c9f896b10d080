/*
 * Gives a pictorial chart area an entry in the property grid whose content is an empty StackPanel,
 * so no editors are shown for it.
 */
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid
{
    #region StiPictorialAreaProperty

    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiPictorialAreaProperty : StiProperty
    {
        #region Methods

        private void Initialize()
        {
            var mainStackPanel = new StackPanel();

            this.Content = mainStackPanel;
        }
        #endregion

        #region Properties
        #endregion

        /// <summary>
        /// Objs is passed to the base class but is never read here, so nothing in it is cast.
        /// </summary>
        public StiPictorialAreaProperty(IStiPropertyGrid propertyGrid, object[] objs)
			: base(propertyGrid, objs, "Area", false, true, false)
		{
            this.Initialize();
		}
    }
    #endregion
}
