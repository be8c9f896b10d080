/*
 * Handles events for an options form. Two check buttons are combined into one caption for the
 * animation playback setting, and a check box enables or disables the maximum data rows field. An
 * assistant chat session for SMTP settings is created on first use, cached in aiChatSession and
 * shown with this form as its owner. A function assembly is connected by picking a DLL from the
 * application folder. It is appended to functionAssemblies and added as a TreeNode tagged with the
 * same object, which the owner-draw handler reads back to paint its name and path.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Functions;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.DraleBex;
using Stimulsoft.Controls;
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design
{
    public partial class StiOptionsForm : StiForm, IStiSmtpSettingsEditorDraleBex, IStiEditorDraleBex
    {
        /// <summary>
        /// Rebuilds the caption from the two toggles. Both checked gives "&lt;start text&gt;,
        /// &lt;preview text&gt;", one checked gives its text alone, and none checked gives the
        /// localized "none" entry.
        /// </summary>
        private void ButtonAnimationPlaybackTypeChange_Click(object sender, EventArgs e)
        {
            // The caption is cleared first so the length checks below see only the current
            // toggles.
            this.buttonAnimationPlaybackType.Text = "";

            if (this.buttonAnimationPlaybackTypeOnStart.Checked)
                this.buttonAnimationPlaybackType.Text = this.buttonAnimationPlaybackTypeOnStart.Text;

            if (this.buttonAnimationPlaybackTypeOnPreview.Checked)
            {
                // The separator is added only when the start text is already present, so a lone
                // preview entry has no leading comma.
                if (this.buttonAnimationPlaybackType.Text.Length > 0)
                    this.buttonAnimationPlaybackType.Text += ", ";

                this.buttonAnimationPlaybackType.Text += this.buttonAnimationPlaybackTypeOnPreview.Text;
            }

            if (this.buttonAnimationPlaybackType.Text.Length == 0)
                this.buttonAnimationPlaybackType.Text = StiLocalization.Get("MainMenu", "menuViewQuickInfoNone");
        }

        private void CheckBoxMaxDataRows_CheckedChanged(object sender, EventArgs e)
        {
            // The numeric limit can be edited only while the check box is checked.
            this.numericMaxDataRows.Enabled = this.checkBoxMaxDataRows.Checked;
        }

        #region IStiSmtpSettingsEditorDraleBex
        private void ButtonSmtpDraleBex_Click(object sender, EventArgs e)
        {
            // CloseAI is called before the session is looked up or shown.
            StiAIAssistantCreator.CloseAI();

            if (this.aiChatSession == null)
            {
                this.aiChatSession = StiAIAssistantCreator.GetSmtpSettingsSession(this);
                // When no session can be obtained, the button is hidden and nothing is shown.
                if (this.aiChatSession == null)
                {
                    this.buttonSmtpDraleBex.Visible = false;
                    return;
                }
            }

            // Cleanup the Chat before reuse
            this.aiChatSession.ClearAndInitChat();

            // The form itself is passed as the owner window of the assistant.
            var ownerForm = this as IWin32Window;
            StiAIAssistantCreator.ShowAI(this.aiChatSession, ownerForm);
        }
        #endregion

        private void ButtonAddFunction_Click(object sender, EventArgs e)
        {
            try
            {
                using (var ofd = new OpenFileDialog())
                {
                    ofd.Filter = StiLocalization.Get("FileFilters", "DllFiles");
                    ofd.Title = StiLocalization.Get("PropertyMain", "Functions");
                    ofd.RestoreDirectory = true;

                    // A cancelled dialog or an empty file name leaves everything unchanged.
                    if ((ofd.ShowDialog() == DialogResult.OK) && !string.IsNullOrEmpty(ofd.FileName))
                    {
                        var folderName = Path.GetDirectoryName(ofd.FileName);
                        // GetDirectoryName returns the folder without a trailing separator, so the
                        // base directory is trimmed of its trailing separator before comparing.
                        // Assemblies outside the application folder are refused before anything is
                        // loaded.
                        if (!folderName.Equals(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', Path.DirectorySeparatorChar)))
                        {
                            var text = $"The assembly {Path.GetFileName(ofd.FileName)} must be located in the application folder to work correctly. " +
                                       "Copy the assembly and all its dependencies into this folder, then connect it.";

                            StiMessageBox.Show(this, text, "Functions", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        // The assembly is loaded only after the folder check above has passed.
                        var asm = Assembly.LoadFrom(ofd.FileName);

                        if (asm != null)
                        {
                            // Only types carrying StiClassFunctionsAttribute count, and an
                            // assembly without any is refused.
                            var types = asm.GetTypes().Where(x => x.GetCustomAttribute<StiClassFunctionsAttribute>() != null).ToArray();
                            if ((types != null) && (types.Length > 0))
                            {
                                // Full paths are compared ignoring case, so picking the same file
                                // twice is refused.
                                var isAlready = this.functionAssemblies.FirstOrDefault(x => x.FileName.Equals(ofd.FileName, StringComparison.InvariantCultureIgnoreCase)) != null;
                                if (isAlready)
                                {
                                    StiMessageBox.Show(this, $"The assembly '{Path.GetFileName(ofd.FileName)}' is already connected.", StiLocalization.Get("PropertyMain", "Functions"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }

                                var func = new StiFunctionAssembliesConfig.StiFunctionAssembly(ofd.FileName);

                                this.functionAssemblies.Add(func);

                                // The node has no text. Its Tag holds the config object, which
                                // TreeViewFunctions_DrawNode uses to paint the row.
                                var node = new TreeNode { Tag = func };
                                this.treeViewFunctions.Nodes.Add(node);
                            }
                            else
                            {
                                StiMessageBox.Show(this, $"The assembly {Path.GetFileName(ofd.FileName)} does not contain any class marked with the StiClassFunctions attribute, so it cannot be connected.", StiLocalization.Get("PropertyMain", "Functions"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures in the dialog, loading or type inspection are reported here instead of
                // leaving the click handler.
                StiExceptionProvider.Show(ex, false, null);
            }
        }

        private void TreeViewFunctions_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            // The node is painted entirely by the code below.
            e.DrawDefault = false;

            var g = e.Graphics;
            var bounds = e.Bounds;
            if ((bounds.Width == 0) || (bounds.Height == 0))
                return;

            // Nodes whose Tag is not a function assembly get no painting at all.
            if (!(e.Node.Tag is StiFunctionAssembliesConfig.StiFunctionAssembly item))
                return;

            var isSelected = (e.State & TreeNodeStates.Selected) > 0;

            // The row runs from x 0 to the client width, so the selection background covers the
            // whole line and not just the node bounds.
            var rectRow = new Rectangle(0, bounds.Y, this.treeViewFunctions.ClientSize.Width, bounds.Height);
            using (var bursh = new SolidBrush(isSelected ? StiUX.ItemBackgroundSelected : StiUX.ItemBackground))
                g.FillRectangle(bursh, rectRow);

            // Text is inset by the same scaled 14 on both sides. When the row is too narrow, only
            // the background is drawn.
            var left = StiScale.XXI(14);
            var textWidth = rectRow.Right - left - StiScale.XXI(14);
            if (textWidth <= 0)
                return;

            var foreColor = isSelected ? StiUX.ItemForegroundSelected : StiUX.ItemForeground;
            // The path line uses the selected foreground at alpha 180 when selected, and the
            // disabled color otherwise.
            var subTextColor = isSelected ? Color.FromArgb(180, StiUX.ItemForegroundSelected) : StiUX.ItemForegroundDisabled;
            var font = this.treeViewFunctions.Font;
            var spacing = StiScale.YYI(2);
            var total = font.Height + spacing + font.Height;
            // The name line, spacing and path line are centred together. For example, with a font
            // height of 15 and spacing of 2 the total is 32, so in a 40-high row top is Y + 4.
            var top = bounds.Y + (bounds.Height - total) / 2;

            using (var brush = new SolidBrush(foreColor))
            using (var sf = new StringFormat(StringFormatFlags.NoWrap) { Trimming = StringTrimming.EllipsisCharacter, LineAlignment = StringAlignment.Near })
                g.DrawString(item.Name ?? string.Empty, font, brush, new RectangleF(left, top, textWidth, font.Height), sf);

            // The path is trimmed with EllipsisPath so its ending stays visible, while the name
            // uses EllipsisCharacter.
            using (var brush = new SolidBrush(subTextColor))
            using (var sf = new StringFormat(StringFormatFlags.NoWrap) { Trimming = StringTrimming.EllipsisPath, LineAlignment = StringAlignment.Near })
                g.DrawString(item.FileName ?? string.Empty, font, brush, new RectangleF(left, top + font.Height + spacing, textWidth, font.Height), sf);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose and when they exist.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
