#region Using directives

using System;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Gauge.Helpers;

#endregion

namespace Stimulsoft.Report.Design.Tools
{	
	#region Enum StiCreateAction
	/// <summary>
	/// Represents element of Create action.
	/// </summary>
	public enum StiCreateAction
	{		
		/// <summary>
		/// Is Create Component action.
		/// </summary>
		CreateComponent = 0,
		/// <summary>
		/// Is Size Component action.
		/// </summary>
		SizeComponent = 1
	}
	#endregion

	/// <summary>
	/// Represents tool to create new components.
	/// </summary>
	[StiToolbox(false)]
	public class StiCreateToolService : StiToolService
	{
        internal bool ShiftMode;

        #region Fields

        private string textForComponent = "";
        private string undoRedoTextForComponent = "";

        #endregion

        #region Properties
		private StiCreateAction action;

        /// <summary>
        /// Gets a name of Create tool.
        /// </summary>
        public override string ServiceName
        {
            get
            {
                return StiLocalization.Get("Toolbox", "Create");
            }
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);

            // Shift held when the tool is activated is remembered and handed to the select tool on
            // mouse down.
            this.ShiftMode = ((Control.ModifierKeys & Keys.Shift) > 0);
        }

		/// <summary>
		/// Gets or sets an element of Create action.
		/// </summary>
		public StiCreateAction Action
		{
			get
			{
				return this.action;
			}
			set
			{
				this.action = value;
			}
		}

		/// <summary>
		/// Gets index of position.
		/// </summary>
		public override int Position
		{
			get
			{
				return 2;
			}
		}

		private bool dragDropAction = false;

		/// <summary>
		/// Gets or sets value indicates than action is drag and drop.
		/// </summary>
		public bool DragDropAction
		{
			get
			{
				return this.dragDropAction;
			}
			set
			{
				this.dragDropAction = value;
			}
		}
		
        /// <summary>
        /// Gets the cursor, that represents this tool.
        /// </summary>
        public override Cursor GetCursor()
        {
            return StiCreateToolService.CursorPen;
        }

		/// <summary>
		/// Tells the tool to set the info for the status bar.
		/// This method is called when the toolbox item is selected.
		/// </summary>
		public override void SetStatusBar()
		{
			RectangleD rect;
			if (this.action == StiCreateAction.SizeComponent)
			{
				rect = Designer.Report.GetCurrentPage().SelectedRectangle;
				rect = rect.AlignToGrid(Designer.Report.GetCurrentPage().GridSize, 
					Designer.Report.Info.AlignToGrid & Designer.PageView.IsAlignSelection);
				rect = rect.Normalize();
				Designer.sbpLocation.Text = string.Format("{0}:{1:F}  {2}:{3:F}  {4}:{5:F}  {6}:{7:F}",
					"X", rect.X,
					"Y", rect.Y,
					StiLocalization.Get("PropertyMain", "Width"), rect.Width,
					StiLocalization.Get("PropertyMain", "Height"), rect.Height);
			}
			else base.SetStatusBar();
		}

        /// <summary>
        /// The virtual procedure that returns any component for the selected the StiCreateToolService. 
        /// Redefined into inherited classes.
        /// </summary>
        public virtual StiComponent ComponentForCreating
        {
            get
            {
                return this.componentForCreating;
            }
            set
            {
                this.componentForCreating = value;
            }
        }

        private StiComponent componentForCreating = null;

        public string TextForComponent
        {
            get
            {
                return this.textForComponent;
            }
            set
            {
                this.textForComponent = value;
            }
        }

        public string UndoRedoTextForComponent
        {
            get
            {
                return this.undoRedoTextForComponent;
            }
            set
            {
                this.undoRedoTextForComponent = value;
            }
        }

        #endregion
		
		internal static Cursor CursorPen;

        static StiCreateToolService()
        {
            if (!StiOptions.Configuration.IsWeb)
            {                
                CursorPen = StiCursorUtils.GetCursor("Stimulsoft.Report", "Stimulsoft.Report.Cursors.Pen.cur");
            }
        }
		

		#region Events

        /// <summary>
        /// Called when user presses a mouse button on the page.
        /// </summary>
        /// <param name="sender">An object initiated this action.</param>
        /// <param name="e">Object that contain data about event.</param>
		public override void OnMouseDown(object sender, MouseEventArgs e)
		{
			// Only a left click creates a component; ComponentForCreating must be set beforehand,
			// since its type is used to create a new instance.
			base.OnMouseDown (sender, e);
			if (e.Button == MouseButtons.Left)
			{
				var sourceComp = this.ComponentForCreating;
				var componentDesigner = StiComponentDesigner.GetComponentDesigner(Designer, sourceComp.GetType());

				var comp = componentDesigner.CreateComponent(sourceComp.GetType(), RectangleD.Empty);
				// The shape keeps the type picked for it (the Insert tab's shapes), as the WPF create tool does.
				if (sourceComp is StiShape shape)
					((StiShape)comp).ShapeType = shape.ShapeType;
				// The chart keeps the series picked for it and its area (copies, so charts drawn from one pick share none), the gauge its type.
				if (sourceComp is StiChart chart && chart.Series.Count > 0)
				{
					((StiChart)comp).Series.Add((StiSeries)chart.Series[0].Clone());
					((StiChart)comp).Area = (IStiArea)chart.Area.Clone();
				}
				if (sourceComp is StiGauge gauge && !StiGaugeV2InitHelper.AllowOldEditor)
				{
					((StiGauge)comp).Type = gauge.Type;
					StiGaugeV2InitHelper.Init((StiGauge)comp, gauge.Type, true);
				}
				else if (sourceComp is StiGauge oldGauge && oldGauge.Scales.Count > 0)
				{
					if (oldGauge.Scales[0] is StiLinearScale) StiGaugeHelper.DefaultLinearGauge((StiGauge)comp, Designer.Report);
					else StiGaugeHelper.DefaultRadialGauge((StiGauge)comp, Designer.Report);
				}

                StiOptions.Engine.GlobalEvents.InvokeComponentCreated(Designer, new StiComponentCreationEventArgs(Designer, comp));

				// New components start undocked so they keep the rectangle drawn with the mouse.
				comp.Dockable = false;
                if (comp is IStiText && this.TextForComponent != null && this.TextForComponent.Length > 0)
                {
                    ((IStiText)comp).Text = this.TextForComponent;
                }


                // A caller-supplied undo text takes precedence; otherwise the text is the
                // localized word for Create plus the component's name.
                if (this.UndoRedoTextForComponent != null && this.UndoRedoTextForComponent.Length > 0)
                {
                    Designer.UndoRedoSave(this.UndoRedoTextForComponent, true);
                }
                else
                {
                    Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Create") + " " + comp.LocalizedName, true);
                }
				comp.Select();
                
                // The last used style is applied only to plain components, not to containers or to
                // components that opt out of styles.
                if (Designer.Report.Info.UseLastFormat && !(comp is StiContainer) && !(comp is IStiIgnoryStyle))
                {
                    Designer.CurrentStyle.SetStyleToComponent (comp);
                }

				Designer.Report.GetCurrentPage().Components.Add(comp);
                // The text applies to a single creation and is cleared so the next component
                // starts without it.
                this.TextForComponent = string.Empty;
				
				double x, y, xt, yt;
				x = StiConvert.XToPage(Designer, e.X);
				y = StiConvert.YToPage(Designer, e.Y);
				xt = StiAlignValue.AlignToGrid(x, Designer.Report.GetCurrentPage().GridSize, Designer.Report.Info.AlignToGrid);
				yt = StiAlignValue.AlignToGrid(y, Designer.Report.GetCurrentPage().GridSize, Designer.Report.Info.AlignToGrid);

				PointD point = new PointD(xt, yt);
				// The component starts as a zero-size rectangle at the grid-aligned click point;
				// the select tool then grows it as the mouse is dragged.
				comp.ClientRectangle = new RectangleD(point.X, point.Y, 0, 0);
                Designer.PageView.StartPos = Designer.PageView.GetCurrentPageView().View.PointToScreen(new System.Drawing.Point(e.X, e.Y));
                // The select tool takes over the drag. Undo is already recorded above, so it must
                // not record the operation again.
                Designer.SelectTool.SkipUndoRedoOperation = true;
                    
                Designer.SelectTool.DragDropAction = this.DragDropAction;
                Designer.SelectTool.CreatedComponent = comp;
                Designer.SelectTool.IsCreatingComponent = true;
				Designer.SelectTool.IsShiftMode = this.ShiftMode;
				Designer.SelectTool.Activate();				
                // Action is set after Activate, so activating the tool does not override it.
                Designer.SelectTool.Action = StiAction.CreateRectangle;
                Designer.Report.Info.IsComponentsMoving = true;

                // Selection is reset and redone so that only the new component stays selected.
                Designer.Report.GetCurrentPage().ResetSelection();
				comp.Select();

				// Drag-and-drop mode applies to one creation only.
				this.DragDropAction = false;
			}
		}		
		#endregion
	}
}
