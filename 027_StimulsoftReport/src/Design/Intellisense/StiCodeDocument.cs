using System;
using System.Collections.Generic;

#nullable disable

namespace Stimulsoft.Report.Design.Intellisense
{
    /// <summary>
    /// The text of the code editor as a list of lines, with the caret and the undo history.
    /// Text joins the lines by CR LF, which the editor's offsets count as two characters.
    /// A snapshot is the text and caret before a change; snapshots of the same kind that follow
    /// one another without a break of the group make one undo step.
    /// </summary>
    public sealed class StiCodeDocument
    {
        #region class Snapshot
        private sealed class Snapshot
        {
            public string Text;
            public int CaretLine;
            public int CaretColumn;
        }
        #endregion

        #region Fields
        private readonly List<string> lines = new List<string> { string.Empty };
        private readonly Stack<Snapshot> undoStack = new Stack<Snapshot>();
        private readonly Stack<Snapshot> redoStack = new Stack<Snapshot>();
        private string lastSnapshotKind;
        private int caretLine;
        private int caretColumn;
        #endregion

        #region Events
        public event EventHandler TextChanged;

        private void OnTextChanged()
        {
            TextChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region Properties
        public int LineCount => lines.Count;

        public int CaretLine
        {
            get
            {
                return caretLine;
            }
            set
            {
                caretLine = Math.Max(0, Math.Min(lines.Count - 1, value));
                caretColumn = Math.Min(caretColumn, lines[caretLine].Length);
            }
        }

        public int CaretColumn
        {
            get
            {
                return caretColumn;
            }
            set
            {
                caretColumn = Math.Max(0, Math.Min(lines[caretLine].Length, value));
            }
        }

        public string Text
        {
            get
            {
                return string.Join("\r\n", lines);
            }
            set
            {
                lines.Clear();
                lines.AddRange((value ?? string.Empty).Replace("\r\n", "\n").Replace('\r', '\n').Split('\n'));
                caretLine = Math.Min(caretLine, lines.Count - 1);
                caretColumn = Math.Min(caretColumn, lines[caretLine].Length);
                OnTextChanged();
            }
        }

        public bool CanUndo => undoStack.Count > 0;

        public bool CanRedo => redoStack.Count > 0;
        #endregion

        #region Methods
        public string GetLine(int line)
        {
            return line >= 0 && line < lines.Count ? lines[line] : string.Empty;
        }

        public void SetLine(int line, string text)
        {
            if (line < 0 || line >= lines.Count) return;

            lines[line] = text ?? string.Empty;
            if (line == caretLine)
                caretColumn = Math.Min(caretColumn, lines[line].Length);
            OnTextChanged();
        }

        /// <summary>
        /// Inserts the text at the position and puts the caret after it.
        /// </summary>
        public void InsertText(int line, int column, string text)
        {
            if (string.IsNullOrEmpty(text)) return;

            line = Math.Max(0, Math.Min(lines.Count - 1, line));
            column = Math.Max(0, Math.Min(lines[line].Length, column));

            var current = lines[line];
            var parts = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            var tail = current.Substring(column);

            if (parts.Length == 1)
            {
                lines[line] = current.Substring(0, column) + parts[0] + tail;
                caretLine = line;
                caretColumn = column + parts[0].Length;
            }
            else
            {
                lines[line] = current.Substring(0, column) + parts[0];
                for (var index = 1; index < parts.Length; index++)
                    lines.Insert(line + index, parts[index]);

                var lastLine = line + parts.Length - 1;
                caretLine = lastLine;
                caretColumn = lines[lastLine].Length;
                lines[lastLine] += tail;
            }
            OnTextChanged();
        }

        /// <summary>
        /// Deletes the character before the position (joining the line to the previous one at its
        /// start) and puts the caret where it stood.
        /// </summary>
        public void DeleteBackward(int line, int column)
        {
            if (line < 0 || line >= lines.Count) return;

            if (column > 0)
            {
                column = Math.Min(column, lines[line].Length);
                lines[line] = lines[line].Remove(column - 1, 1);
                caretLine = line;
                caretColumn = column - 1;
            }
            else if (line > 0)
            {
                var previousLength = lines[line - 1].Length;
                lines[line - 1] += lines[line];
                lines.RemoveAt(line);
                caretLine = line - 1;
                caretColumn = previousLength;
            }
            else return;

            OnTextChanged();
        }

        /// <summary>
        /// Deletes the character at the position (joining the next line at the end of a line).
        /// </summary>
        public void DeleteChar(int line, int column)
        {
            if (line < 0 || line >= lines.Count) return;

            if (column < lines[line].Length)
                lines[line] = lines[line].Remove(column, 1);
            else if (line < lines.Count - 1)
            {
                lines[line] += lines[line + 1];
                lines.RemoveAt(line + 1);
            }
            else return;

            OnTextChanged();
        }

        /// <summary>
        /// Returns the letters, digits and underscores just before the caret.
        /// </summary>
        public string GetWordBeforeCaret()
        {
            var line = lines[caretLine];
            var start = Math.Min(caretColumn, line.Length);
            while (start > 0 && (char.IsLetterOrDigit(line[start - 1]) || line[start - 1] == '_'))
                start--;

            return line.Substring(start, Math.Min(caretColumn, line.Length) - start);
        }

        /// <summary>
        /// Keeps the text and caret before a change. A snapshot of the same kind as the last one,
        /// with no break of the group between, joins the same undo step.
        /// </summary>
        public void RecordSnapshot(string kind)
        {
            redoStack.Clear();

            if (kind != null && kind == lastSnapshotKind && undoStack.Count > 0)
                return;

            undoStack.Push(TakeSnapshot());
            lastSnapshotKind = kind;
        }

        public void BreakHistoryGroup()
        {
            lastSnapshotKind = null;
        }

        public void ClearHistory()
        {
            undoStack.Clear();
            redoStack.Clear();
            lastSnapshotKind = null;
        }

        public bool Undo()
        {
            if (undoStack.Count == 0) return false;

            redoStack.Push(TakeSnapshot());
            Restore(undoStack.Pop());
            return true;
        }

        public bool Redo()
        {
            if (redoStack.Count == 0) return false;

            undoStack.Push(TakeSnapshot());
            Restore(redoStack.Pop());
            return true;
        }

        private Snapshot TakeSnapshot()
        {
            return new Snapshot { Text = Text, CaretLine = caretLine, CaretColumn = caretColumn };
        }

        private void Restore(Snapshot snapshot)
        {
            lastSnapshotKind = null;
            Text = snapshot.Text;
            CaretLine = snapshot.CaretLine;
            CaretColumn = snapshot.CaretColumn;
        }
        #endregion
    }
}
