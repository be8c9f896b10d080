using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Controls.Win.DotNetBar.Controls;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// A combo box on a Bar.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false)]
	public class ComboBoxItem: ControlContainerItem
	{
		#region Fields
		private readonly ComboBoxEx m_Combo;
		#endregion

		#region Constructors
		public ComboBoxItem()
		{
			m_Combo=new ComboBoxEx {Width=64, DropDownStyle=ComboBoxStyle.DropDown};
			m_Combo.SelectedIndexChanged+=(s, e) => SelectedIndexChanged?.Invoke(this, e);
			m_Combo.TextChanged+=(s, e) => TextChanged?.Invoke(this, e);
			base.Control=m_Combo;
		}

		public ComboBoxItem(string name): this()
		{
			Name=name;
		}
		#endregion

		#region Events
		public event EventHandler SelectedIndexChanged;

		public event EventHandler TextChanged;

		public event EventHandler EnabledChanged;
		#endregion

		#region Properties
		/// <summary>
		/// Gets the hosted combo box.
		/// </summary>
		[Browsable(false)]
		public ComboBoxEx ComboBoxEx
		{
			get {return m_Combo;}
		}

		/// <summary>
		/// Gets the items of the combo box.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ComboBox.ObjectCollection Items
		{
			get {return m_Combo.Items;}
		}

		[DefaultValue(64)]
		public int ComboWidth
		{
			get {return m_Combo.Width;}
			set
			{
				m_Combo.Width=value;
				Refresh();
			}
		}

		[DefaultValue(106)]
		public int DropDownHeight
		{
			get {return m_Combo.DropDownHeight;}
			set {m_Combo.DropDownHeight=Math.Max(1, value);}
		}

		public int DropDownWidth
		{
			get {return m_Combo.DropDownWidth;}
			set {m_Combo.DropDownWidth=Math.Max(1, value);}
		}

		[DefaultValue(ComboBoxStyle.DropDown)]
		public ComboBoxStyle DropDownStyle
		{
			get {return m_Combo.DropDownStyle;}
			set {m_Combo.DropDownStyle=value;}
		}

		/// <summary>
		/// Gets or sets the caption shown before the combo box.
		/// </summary>
		[DefaultValue("")]
		public string Caption { get; set; } = "";

		/// <summary>
		/// Gets or sets whether the combo box lists the installed fonts.
		/// </summary>
		[DefaultValue(false)]
		public bool FontCombo
		{
			get {return m_FontCombo;}
			set
			{
				m_FontCombo=value;
				if(!value) return;
				m_Combo.Items.Clear();
				var families=ComboBoxEx.FontFamilies;
				if(families!=null)
					foreach(var family in families) m_Combo.Items.Add(family.Name);
				else
					foreach(var family in FontFamily.Families) m_Combo.Items.Add(family.Name);
			}
		}
		private bool m_FontCombo=false;

		public int SelectedIndex
		{
			get {return m_Combo.SelectedIndex;}
			set {m_Combo.SelectedIndex=value;}
		}

		public object SelectedItem
		{
			get {return m_Combo.SelectedItem;}
			set {m_Combo.SelectedItem=value;}
		}

		public override string Text
		{
			get {return m_Combo.Text;}
			set {m_Combo.Text=value ?? "";}
		}

		public override bool Enabled
		{
			get {return base.Enabled;}
			set
			{
				if(base.Enabled==value) return;
				base.Enabled=value;
				m_Combo.Enabled=value;
				EnabledChanged?.Invoke(this, EventArgs.Empty);
			}
		}
		#endregion
	}
}
