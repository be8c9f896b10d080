/*
 * Shows the static options in StiOptions as a tree of nested option classes, lets the user edit
 * them in a PropertyGrid, and turns values that differ from their defaults into C# or VB
 * initialization code. Build and BuildClass walk nested types by reflection to fill the tree.
 * Selecting a node makes CheckPropertyGrid build a runtime class whose instance properties mirror
 * that class's static StiSerializable members, copy the current values into it and show it; each
 * class is built once and then cached. Edits in the grid are written back to the static members
 * and mark both code tabs stale, so the next visit to a code tab regenerates its text through
 * GetCode and WriteCode. Search scans the items list, and options can be loaded from or saved to
 * XML, after which the tree and grid are rebuilt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text;
using System.Globalization;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Base.Serializing;

namespace OptionsHelper
{
    public partial class StiOptionsHelperForm : Form
    {
        #region class itemHelper
        /// <summary>
        /// Links one option-class tree node to the flat list that search walks, so search does not
        /// have to traverse the tree itself.
        /// </summary>
        private class itemHelper
        {
            public String text;
            public TreeNode node;
            /// <summary>
            /// Marks the StiOptions root entry; ProcessFindElement skips it because its node has no
            /// Tag to resolve into a type.
            /// </summary>
            public Boolean isRoot;

            public itemHelper(String text, TreeNode node)
                : this(text, node, false)
            {

            }

            /// <summary>
            /// The two-argument overload forwards here with isRoot false, so only Build creates a
            /// root entry.
            /// </summary>
            public itemHelper(String text, TreeNode node, Boolean isRoot)
            {
                this.text = text;
                this.node = node;
                this.isRoot = isRoot;
            }
        }
        #endregion

        #region VBCSharpHelper
        /// <summary>
        /// Supplies the language-specific tokens WriteCode needs; each getter returns the VB token
        /// when isCSharp is false and the C# token otherwise.
        /// </summary>
        private static class VBCSharpHelper
        {
            #region CSharp
            private static class CSharp
            {
                public static string trueStr = "true";
                public static string falseStr = "false";
                public static string nullStr = "null";
                public static string newStr = "new";
                /// <summary>
                /// C# statements end with a semicolon and CRLF, while the VB variant ends with CRLF
                /// alone.
                /// </summary>
                public static string endLine = ";\r\n";
                public static string floatStr = "f";
                /// <summary>
                /// C# marks double literals with d; VB uses an empty suffix, because an unsuffixed
                /// literal with a decimal point is already a Double there.
                /// </summary>
                public static string doubleStr = "d";
            }
            #endregion

            #region VB
            private static class VB
            {
                public static string trueStr = "True";
                public static string falseStr = "False";
                public static string nullStr = "Nothing";
                public static string newStr = "New";
                public static string endLine = "\r\n";
                public static string floatStr = "F";
                public static string doubleStr = String.Empty;
            }
            #endregion

            #region Methods
            /// <summary>
            /// Example: GetBool(true, false) returns "false" and GetBool(false, true) returns
            /// "True".
            /// </summary>
            public static string GetBool(bool isCSharp, bool value)
            {
                if (value)
                {
                    if (!isCSharp) return VB.trueStr;
                    return CSharp.trueStr;
                }

                if (!isCSharp) return VB.falseStr;
                return CSharp.falseStr;
            }

            public static string GetTrue(bool isCSharp)
            {
                if (!isCSharp) return VB.trueStr;
                return CSharp.trueStr;
            }

            public static string GetFalse(bool isCSharp)
            {
                if (!isCSharp) return VB.falseStr;
                return CSharp.falseStr;
            }

            public static string GetNull(bool isCSharp)
            {
                if (!isCSharp) return VB.nullStr;
                return CSharp.nullStr;
            }

            public static string GetNew(bool isCSharp)
            {
                if (!isCSharp) return VB.newStr;
                return CSharp.newStr;
            }

            public static string GetEndLine(bool isCSharp)
            {
                if (!isCSharp) return VB.endLine;
                return CSharp.endLine;
            }

            public static string GetFloat(bool isCSharp)
            {
                if (!isCSharp) return VB.floatStr;
                return CSharp.floatStr;
            }

            public static string GetDouble(bool isCSharp)
            {
                if (!isCSharp) return VB.doubleStr;
                return CSharp.doubleStr;
            }
            #endregion
        }
        #endregion

        #region Fields
        /// <summary>
        /// Dirty flags for the two code tabs. They start true so the first visit to each tab
        /// generates code, and grid edits or a file load set them again.
        /// </summary>
        private bool changedCSharp = true;
        private bool changedVB = true;
        /// <summary>
        /// Header node of tvFind; every search result is added beneath it, and it is cleared before
        /// each search.
        /// </summary>
        private TreeNode propertiesFound;
        /// <summary>
        /// Cache from an option-class type string to its emitted mirror type, created on first use
        /// by GetCustomType.
        /// </summary>
        private Hashtable types;
        /// <summary>
        /// Type string of the class currently shown in the grid; CheckPropertyGrid compares against
        /// it to skip rebuilding, and SetNewValue uses it to find the static members to write.
        /// </summary>
        private String lastType;
        /// <summary>
        /// Holds either a SyntaxEdit instance created by reflection or a multiline TextBox, so only
        /// members of Control are used on it.
        /// </summary>
        private Control CSharpSyntaxEditor;
        private Control VBSyntaxEditor;
        /// <summary>
        /// Flat list of every class node made by Build and BuildClass, including nodes that
        /// BuildClass does not attach to the tree.
        /// </summary>
        private List<itemHelper> items;
        private Type stringType = typeof(String);
        /// <summary>
        /// Lower-cased search text; it is set only while ProcessFindElement runs and is reset to
        /// null afterward.
        /// </summary>
        public String textFind;
        #endregion

        #region Methods
        /// <summary>
        /// Replaces the designer's fixed captions with localized strings; the constructor calls it
        /// after the localization defaults are loaded.
        /// </summary>
        private void Localize()
        {
            ciExpandAll.Text = StiLocalization.Get("Report", "ExpandAll");
            ciCollapseAll.Text = StiLocalization.Get("Report", "CollapseAll");
            biOpen.Text = StiLocalization.Get("Buttons", "Open");
            biSave.Text = StiLocalization.Get("Buttons", "Save");
            biClose.Text = StiLocalization.Get("Buttons", "Close");
            tiProperties.Text = StiLocalization.Get("Panels", "Properties");
            // The language name stays fixed and only the word for code is localized, giving
            // captions such as "VB " followed by the localized word.
            tiVBCode.Text = "VB " + StiLocalization.Get("FormDesigner", "Code");
            tiCSharpCode.Text = "CSharp " + StiLocalization.Get("FormDesigner", "Code");
            btFind.Text = StiLocalization.Get("Editor", "Find");
        }

        /// <summary>
        /// Rebuilds the option tree from scratch and refills items, which is why items is cleared
        /// first. The root's Tag stays null, so selecting it clears the grid.
        /// </summary>
        private void Build()
        {
            this.items.Clear();
            
            // Layout is suspended while the nodes are built and resumed only after the new root
            // replaces the old tree.
            this.tvProperties.SuspendLayout();
            TreeNode root = new TreeNode("StiOptions", 0, 0);
            items.Add(new itemHelper("StiOptions", root, true));

            // Each public member name of StiOptions is tried as a nested type name; names that
            // don't resolve to a type are dropped by the null check in BuildClass.
            var members = typeof(StiOptions)
                .GetMembers(BindingFlags.Public)
                .OrderBy(m => m.Name)
                .Where(info => info.DeclaringType.IsClass);

            foreach (MemberInfo member in members)
            {
                BuildClass("Stimulsoft.Report.StiOptions", member.Name, root);
            }

            root.Expand();
            this.tvProperties.Nodes.Clear();
            this.tvProperties.Nodes.Add(root);
            this.tvProperties.ResumeLayout();
        }

        /// <summary>
        /// Resolves parentType+typeStr as a nested type and, when it exists, builds its node,
        /// recurses into its own nested members, and attaches the node to parentNode only if it has
        /// child nodes or holds at least one StiSerializable static member.
        /// </summary>
        private void BuildClass(string parentType, string typeStr, TreeNode parentNode)
        {
            // Reflection names nested types with '+', so "Stimulsoft.Report.StiOptions" and "A"
            // become "Stimulsoft.Report.StiOptions+A", and a further level gives "...+A+B".
            string fullTypeStr = string.Format("{0}+{1}", parentType, typeStr);
            Type type = StiTypeFinder.GetType(
                    string.Format("{0}, Stimulsoft.Report, {1}", fullTypeStr, "Version=2016.1.0.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a"));
            if (type != null)
            {
                var node = new TreeNode(typeStr, 0, 0);
                // The node goes into items before the attach decision, so items can also hold
                // nodes that never appear in the tree; their mirror types have no properties, so
                // search finds nothing in them.
                items.Add(new itemHelper(typeStr, node));
                // The full reflection name stored in Tag is what CheckPropertyGrid, FindProperty
                // and AddSearch read back from the node.
                node.Tag = fullTypeStr;

                var members = type.GetMembers(BindingFlags.Public)
                    .OrderBy(m => m.Name)
                    .Where(info => info.DeclaringType.IsClass);

                foreach (MemberInfo member in members)
                {
                    BuildClass(fullTypeStr, member.Name, node);
                }

                // b stays true only while no static public property carries
                // StiSerializableAttribute; All on an empty sequence also yields true.
                var b = type.GetProperties(BindingFlags.Static | BindingFlags.Public)
                    .Select(prop => prop.GetCustomAttributes(typeof(StiSerializableAttribute), false))
                    .All(attrs => attrs.Length == 0);

                // Fields are checked only if no property qualified, so b ends false as soon as
                // either kind has a serializable member.
                if (b)
                {
                    b = type.GetFields(BindingFlags.Static | BindingFlags.Public)
                        .Select(field => field.GetCustomAttributes(typeof(StiSerializableAttribute), false))
                        .All(attrs => attrs.Length == 0);
                }

                if (node.Nodes.Count > 0 || !b)
                {
                    parentNode.Nodes.Add(node);
                }
            }
        }

        /// <summary>
        /// Shows the mirror object for classType in the grid. A null type (the root node) empties
        /// the grid, and selecting the class already shown does nothing because lastType matches.
        /// </summary>
        private void CheckPropertyGrid(string classType)
        {
            if (classType == null)
            {
                this.propertyGrid1.SelectedObject = null;
                this.lastType = null;
                return;
            }

            if (classType != this.lastType)
            {
                this.lastType = classType;
                // The mirror type is built or fetched from cache and then filled with the current
                // static values, so the grid starts with live values and not with field defaults.
                object customObject = Activator.CreateInstance(GetCustomType(this.lastType));
                SetActualValues(customObject, this.lastType);
                this.propertyGrid1.SelectedObject = customObject;
            }
        }

        /// <summary>
        /// Copies the current value of every static property or field of the option class into the
        /// same-named instance property of the mirror object; a property is tried first, then a
        /// field.
        /// </summary>
        private void SetActualValues(object customObject, string baseTypeStr)
        {
            Type baseType = StiTypeFinder.GetType(
                    string.Format("{0}, Stimulsoft.Report, {1}", baseTypeStr, "Version=2016.1.0.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a"));

            foreach (PropertyInfo customProperty in customObject.GetType().GetProperties())
            {
                PropertyInfo baseProperty = baseType.GetProperty(customProperty.Name);
                if (baseProperty != null)
                {
                    // A null target is passed because the base members are static.
                    object baseValue = baseProperty.GetValue(null, null);
                    customProperty.SetValue(customObject, baseValue, null);
                }
                else
                {
                    FieldInfo baseField = baseType.GetField(customProperty.Name);
                    if (baseField != null)
                    {
                        object baseValue = baseField.GetValue(null);
                        customProperty.SetValue(customObject, baseValue, null);
                    }
                }
            }
        }

        /// <summary>
        /// Writes a grid edit back to the static property or field of the class in lastType, trying
        /// the property first; nothing is written when no class is selected.
        /// </summary>
        void SetNewValue(string customPropertyName, object newValue)
        {
            if (string.IsNullOrEmpty(this.lastType))
            {
                return;
            }

            Type baseType = StiTypeFinder.GetType(
                    string.Format("{0}, Stimulsoft.Report, {1}", this.lastType, "Version=2016.1.0.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a"));

            PropertyInfo baseProperty = baseType.GetProperty(customPropertyName);
            if (baseProperty != null)
            {
                baseProperty.SetValue(null, newValue, null);
                return;
            }

            FieldInfo baseField = baseType.GetField(customPropertyName);
            if (baseField != null)
            {
                baseField.SetValue(null, newValue);
            }
        }

        /// <summary>
        /// Returns the emitted mirror type for a class name, creating the cache on first call and
        /// building each type only once, so repeated selections reuse the same type.
        /// </summary>
        private Type GetCustomType(string baseTypeStr)
        {
            if (this.types == null)
            {
                this.types = new Hashtable();
            }

            Type customType = null;

            if (!types.ContainsKey(baseTypeStr))
            {
                customType = CreateCustomType(baseTypeStr);
                this.types.Add(baseTypeStr, customType);
            }
            else
            {
                customType = this.types[baseTypeStr] as Type;
            }

            return customType;
        }

        /// <summary>
        /// Emits a public class named after the option type, in a new run-only dynamic assembly,
        /// with one instance property and private backing field for each static public property or
        /// field marked StiSerializable. DefaultValue, Description and Category attributes are
        /// copied over so the grid shows them.
        /// </summary>
        private Type CreateCustomType(string baseTypeStr)
        {
            AssemblyName assemblyName = new AssemblyName("StiAssembly");
            AssemblyBuilder assemblyBuilder =
                Thread.GetDomain().DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.Run);

            ModuleBuilder moduleBuilder = assemblyBuilder.DefineDynamicModule("StiModule");

            TypeBuilder typeBuilder =
                moduleBuilder.DefineType(baseTypeStr, TypeAttributes.Public);

            // FamANDAssem (2) combined with Family (4) gives 6, the value of
            // MethodAttributes.Public, so the accessors come out public and hide-by-sig.
            var access = MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig;

            Type baseType = StiTypeFinder.GetType(
                    string.Format("{0}, Stimulsoft.Report, {1}", baseTypeStr, "Version=2016.1.0.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a"));

            var members = baseType
                .GetMembers(BindingFlags.Static | BindingFlags.Public)
                .Where(m => m is PropertyInfo || m is FieldInfo);

            foreach (MemberInfo member in members)
            {
                int index = 0;
                bool doWork = true;

                // Unlike the checks in BuildClass, inherited attributes are included here because
                // true is passed.
                object[] attrs = member.GetCustomAttributes(true);
                DefaultValueAttribute defaultValue = null;
                DescriptionAttribute description = null;
                CategoryAttribute category = null;
                while (index < attrs.Length)
                {
                    if (attrs[index] is StiSerializableAttribute)
                    {
                        doWork = false;
                    }
                    else if (attrs[index] is DefaultValueAttribute)
                    {
                        defaultValue = attrs[index] as DefaultValueAttribute;
                    }
                    else if (attrs[index] is DescriptionAttribute)
                    {
                        description = attrs[index] as DescriptionAttribute;
                    }
                    else if (attrs[index] is CategoryAttribute)
                    {
                        category = attrs[index] as CategoryAttribute;
                    }
                    index++;
                }

                // doWork is cleared when StiSerializableAttribute was found, so only serializable
                // members get a property; all other members are skipped.
                if (!doWork)
                {
                    var propName = member.Name;
                    var type = member is PropertyInfo
                                ? (member as PropertyInfo).PropertyType
                                : (member as FieldInfo).FieldType;
                    // Backing fields carry a leading underscore, so a member P gets field _P next
                    // to property P.
                    var field = typeBuilder.DefineField("_" + propName, type, FieldAttributes.Private);

                    var prop = typeBuilder.DefineProperty(propName, PropertyAttributes.None, type, new Type[] { type });
                    var gmethod = typeBuilder.DefineMethod("get_value", access, type, Type.EmptyTypes);
                    var smethod = typeBuilder.DefineMethod("set_value", access, null, new Type[] { type });

                    if (defaultValue != null)
                    {
                        // The DefaultValueAttribute constructor taking the member's own type is
                        // looked up, so the copied default keeps that type; PropertyGrid shows
                        // values that differ from it in bold.
                        var cb = new CustomAttributeBuilder(typeof(DefaultValueAttribute)
                            .GetConstructor(new Type[] { type }), new object[] { defaultValue.Value });
                        prop.SetCustomAttribute(cb);
                    }

                    if (description != null)
                    {
                        var cba = new CustomAttributeBuilder(
                            typeof(DescriptionAttribute).GetConstructor(new Type[] { stringType }),
                            new object[] { description.Description });
                        prop.SetCustomAttribute(cba);
                    }

                    if (category != null)
                    {
                        var cba = new CustomAttributeBuilder(
                            typeof(CategoryAttribute).GetConstructor(new Type[] { stringType }),
                            new object[] { category.Category });
                        prop.SetCustomAttribute(cba);
                    }

                    var il = gmethod.GetILGenerator();
                    // load "this" object on the evaluation stack
                    il.Emit(OpCodes.Ldarg_0);
                    // load the value of the backing field onto the evaluation stack
                    il.Emit(OpCodes.Ldfld, field);
                    // return the value of the backing field
                    il.Emit(OpCodes.Ret);

                    il = smethod.GetILGenerator();
                    // load "this" object onto the evaluation stack
                    il.Emit(OpCodes.Ldarg_0);
                    // load the first input parameter onto the stack
                    il.Emit(OpCodes.Ldarg_1);
                    // copy value to the backing field
                    il.Emit(OpCodes.Stfld, field);
                    // return from the method call
                    il.Emit(OpCodes.Ret);

                    // The property has no accessors until they are attached here; without this the
                    // property could not be read or written.
                    prop.SetGetMethod(gmethod);
                    prop.SetSetMethod(smethod);
                }
            }
            
            // CreateType finalizes the builder into a usable runtime Type; no members can be added
            // after this call.
            return typeBuilder.CreateType();
        }

        /// <summary>
        /// Wraps the generated assignments in an InitializeOptions method body; the top-level walk
        /// matches Build, visiting StiOptions member names in name order.
        /// </summary>
        private string GetCode(bool isCSharp)
        {
            var builder = new StringBuilder();
            builder.Append("private void InitializeOptions()\r\n{\r\n");

            var members = typeof(StiOptions)
                .GetMembers(BindingFlags.Public)
                .OrderBy(m => m.Name)
                .Where(info => info.DeclaringType.IsClass);

            foreach (MemberInfo member in members)
            {
                GetCode("Stimulsoft.Report.StiOptions", member.Name, builder, isCSharp);
            }

            // Closing brace is appended without a line end, so the text ends with "}".
            builder.Append("}");
            return builder.ToString();
        }

        /// <summary>
        /// Writes assignment lines for one nested option class after recursing into its nested
        /// types. Nested members are not sorted here, and only properties are written, not fields.
        /// </summary>
        private void GetCode(string parentType, string typeStr, StringBuilder builder, bool isCSharp)
        {
            string fullTypeStr = string.Format("{0}+{1}", parentType, typeStr);
            Type type = StiTypeFinder.GetType(
                    string.Format("{0}, Stimulsoft.Report, {1}", fullTypeStr, "Version=2016.1.0.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a"));
            if (type != null)
            {
                foreach (MemberInfo member in type.GetMembers(BindingFlags.Public))
                {
                    if (member.DeclaringType.IsClass)
                    {
                        GetCode(fullTypeStr, member.Name, builder, isCSharp);
                    }
                }

                foreach (PropertyInfo prop in type.GetProperties(BindingFlags.Static | BindingFlags.Public))
                {
                    object actualValue = null;

                    // CheckAttributes fills actualValue with the current static value and decides
                    // whether a line is written.
                    if (CheckAttributes(prop, ref actualValue))
                    {
                        WriteCode(fullTypeStr, prop, actualValue, builder, isCSharp);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only for a member marked StiSerializable whose current value is not its
        /// DefaultValue, is not a match for its font helper's built-in font, and is not an empty
        /// Size. Example: a member with DefaultValue(true) that is currently true returns false and
        /// produces no code.
        /// </summary>
        private bool CheckAttributes(MemberInfo member, ref object actualValue)
        {
            bool doWork = true;
            int length = 0;
            DefaultValueAttribute defaultValue = null;
            StiOptionsFontHelperAttribute fontHelper = null;

            // Inherited attributes are ignored here because false is passed.
            object[] attrs = member.GetCustomAttributes(false);
            while (length < attrs.Length)
            {
                if (attrs[length] is StiSerializableAttribute)
                {
                    doWork = false;
                }
                else if (attrs[length] is DefaultValueAttribute)
                {
                    defaultValue = attrs[length] as DefaultValueAttribute;
                }
                else if (attrs[length] is StiOptionsFontHelperAttribute)
                {
                    fontHelper = attrs[length] as StiOptionsFontHelperAttribute;
                }

                length++;
            }


            // doWork still true means no StiSerializableAttribute was found, so the member is left
            // out of the code.
            if (doWork)
            {
                return false;
            }

            actualValue = member is PropertyInfo
                ? (member as PropertyInfo).GetValue(null, null)
                : (member as FieldInfo).GetValue(null);

            // object.Equals is used so boxed values compare by value; a DefaultValue of 5 matches
            // a current boxed 5.
            if (defaultValue != null && object.Equals(defaultValue.Value, actualValue))
            {
                return false;
            }

            if (fontHelper != null && StiOptionsHelperForm.CheckFont(fontHelper.Index, actualValue as Font))
            {
                return false;
            }

            // A Size of 0 by 0 is treated as unset and left out.
            if (actualValue is Size)
            {
                if (((Size)actualValue).IsEmpty)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true when font has the same name, size and style as the built-in font for index;
        /// a null font returns false, so that value still produces a line.
        /// </summary>
        public static bool CheckFont(int index, Font font)
        {
            if (font == null) return false;
            var f = StiOptionsHelperForm.GetFont(index);

            return
                (f.Name == font.Name) &&
                (f.Size == font.Size) &&
                (f.Style == font.Style);
        }

        /// <summary>
        /// Indexes 0, 1 and 2 map to Arial at 7, 10 and 8 points; any other index yields null.
        /// </summary>
        private static Font GetFont(int index)
        {
            switch (index)
            {
                case 0: return new Font("Arial", 7);
                case 1: return new Font("Arial", 10);
                case 2: return new Font("Arial", 8);
                default: return null;
            }
        }

        /// <summary>
        /// Appends one statement such as "    Stimulsoft.Report.StiOptions.A.P = true;\r\n" in C#
        /// or "... = True\r\n" in VB. The '+' of the nested type name becomes '.' to make valid
        /// source.
        /// </summary>
        private void WriteCode(string fullTypeStr, PropertyInfo prop, object actualValue, StringBuilder builder, bool isCSharp)
        {
            builder.AppendFormat("    {0}.{1} = ", fullTypeStr.Replace('+', '.'), prop.Name);
            if (actualValue == null)
            {
                // This returns early after writing the null literal and the end-of-line text.
                builder.Append(VBCSharpHelper.GetNull(isCSharp));
                builder.Append(VBCSharpHelper.GetEndLine(isCSharp));
                return;
            }

            Type type = prop.PropertyType;
            if (type.IsEnum)
            {
                // Enum values become TypeFullName.MemberName, using the value's ToString text.
                builder.AppendFormat("{0}.{1}", type.FullName, actualValue.ToString());
            }
            else if (type == typeof(StiLevel?))
            {
                builder.AppendFormat("Stimulsoft.Base.StiLevel.{0}", actualValue.ToString());
            }
            else if (type == typeof(String))
            {
                // The string is placed between quotes exactly as stored.
                builder.AppendFormat("\"{0}\"", actualValue as string);
            }
            else if (type == typeof(bool))
            {
                var b = (bool)actualValue;
                builder.AppendFormat("{0}", VBCSharpHelper.GetBool(isCSharp, b));
            }
            else if (type == typeof(int))
            {
                builder.AppendFormat("{0}", (int)actualValue);
            }
            else if (type == typeof(float))
            {
                // Invariant culture keeps '.' as the decimal point; 1.5 becomes "1.5f" in C# and
                // "1.5F" in VB.
                builder.AppendFormat(CultureInfo.InvariantCulture, "{0}{1}", (float)actualValue, VBCSharpHelper.GetFloat(isCSharp));
            }
            else if (type == typeof(double))
            {
                // Example: 2.5 becomes "2.5d" in C# and plain "2.5" in VB.
                builder.AppendFormat(CultureInfo.InvariantCulture, "{0}{1}", (double)actualValue, VBCSharpHelper.GetDouble(isCSharp));
            }
            else if (type == typeof(Font))
            {
                var font = (Font)actualValue;
                // Writes a full Font constructor call. An Arial 8 regular font in points becomes
                // new Font("Arial", 8f, System.Drawing.FontStyle.Regular,
                // System.Drawing.GraphicsUnit.Point, charset, false) in C#, where charset is the
                // GdiCharSet number.
                builder.AppendFormat(CultureInfo.InvariantCulture, "{0} Font(\"{1}\", {2}{3}, System.Drawing.FontStyle.{4}, System.Drawing.GraphicsUnit.{5}, {6}, {7})",
                    VBCSharpHelper.GetNew(isCSharp), font.Name, font.Size, VBCSharpHelper.GetFloat(isCSharp), font.Style, font.Unit, font.GdiCharSet, VBCSharpHelper.GetBool(isCSharp, font.GdiVerticalFont));
            }
            else if (type == typeof(Size))
            {
                var size = (Size)actualValue;
                // Example: a 100 by 50 Size becomes "new Size(100, 50)" in C# and "New Size(100,
                // 50)" in VB.
                builder.AppendFormat("{0} Size({1}, {2})",
                    VBCSharpHelper.GetNew(isCSharp), size.Width, size.Height);
            }
            else if (type == typeof(byte))
            {
                builder.AppendFormat("{0}", (byte)actualValue);
            }
            else if (type == typeof(Char))
            {
                builder.AppendFormat("{0}", (char)actualValue);
            }
            else if (type == typeof(object))
            {
                // object-typed properties carry their real kind in
                // StiOptionsUniversalTypeObjectAttribute; the Common kind is written as the
                // value's runtime type name followed by its ToString text.
                var attrs = prop.GetCustomAttributes(typeof(StiOptionsUniversalTypeObjectAttribute), true);
                if (attrs.Length > 0)
                {
                    var type2 = ((StiOptionsUniversalTypeObjectAttribute)attrs[0]).UniversalType;                    
                    if (type2 == StiOptionsUniversalType.Common)
                    {
                        builder.AppendFormat("{0}.{1}", actualValue.GetType().FullName, actualValue.ToString());
                    }
                }
            }
            // Every branch, including ones that append nothing after "=", finishes with the
            // language's statement end.
            builder.Append(VBCSharpHelper.GetEndLine(isCSharp));
        }

        /// <summary>
        /// Runs a search for the toolbar text across all non-root class entries and shows matches
        /// in tvFind, or hides the results panel and reports no match. Empty search text also ends
        /// in the not-found message, because no results are added.
        /// </summary>
        private void ProcessFindElement()
        {
            this.propertiesFound.Nodes.Clear();
            if (tbFind.Text.Length > 0)
            {
                // Lower-casing the search text once here makes the matching in FindProperty
                // case-insensitive.
                this.textFind = this.tbFind.Text.ToLowerInvariant();
                foreach (var item in this.items)
                {
                    if (!item.isRoot)
                    {
                        FindProperty(item);
                    }
                }
                this.textFind = null;
            }

            if (propertiesFound.Nodes.Count == 0)
            {
                this.horizontalSplitter.Visible = false;
                tvFind.Visible = false;
                MessageBox.Show("The specified text was not found. Text : " + this.tbFind.Text, StiLocalization.Get("Editor", "titleFind"), MessageBoxButtons.OK);
                // Focus goes back to the search box so the user can correct the text at once.
                this.tbFind.Focus();
                return;
            }

            // The splitter and the results tree are shown together, so the results panel can be
            // resized only while it is visible.
            horizontalSplitter.Visible = true;
            tvFind.Visible = true;
            tvFind.Focus();
            return;
        }

        /// <summary>
        /// Matches the search text as a substring of each property name on the class's mirror type;
        /// this means only StiSerializable members can be found, and a search for "font" matches
        /// any name containing it.
        /// </summary>
        private void FindProperty(itemHelper helper)
        {
            
            var type = GetCustomType(helper.node.Tag as string);
            var customObject = Activator.CreateInstance(type);
            foreach (PropertyInfo customProperty in type.GetProperties())
            {
                if (customProperty.Name.ToLower().Contains(this.textFind))
                {
                    AddSearch(customProperty.Name, helper.node);
                }
            }
        }

        /// <summary>
        /// Adds a result such as "Stimulsoft.Report.StiOptions.A.P" whose Tag is the class node in
        /// tvProperties, which tvFind_DoubleClick uses to jump back.
        /// </summary>
        private void AddSearch(string text, TreeNode node)
        {
            var node2 = new TreeNode(string.Format("{0}.{1}", (node.Tag as string).Replace('+', '.'), text), 1, 1);
            node2.Tag = node;
            this.propertiesFound.Nodes.Add(node2);
        }
        #endregion

        #region Events handlers
        /// <summary>
        /// Copies the selected result's dotted path, including the header node's caption if that is
        /// selected.
        /// </summary>
        private void miCopy_Click(object sender, EventArgs e)
        {
            if (this.tvFind.SelectedNode != null)
            {
                Clipboard.SetText(this.tvFind.SelectedNode.Text);
            }
        }

        /// <summary>
        /// The grid is switched before selection completes; nodes without a string Tag, such as the
        /// root, pass null and clear the grid.
        /// </summary>
        private void tvProperties_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Node != null)
            {
                CheckPropertyGrid(e.Node.Tag as string);
            }
        }

        private void ciExpandAll_Click(object sender, EventArgs e)
        {
            this.tvProperties.ExpandAll();
        }

        /// <summary>
        /// After collapsing, the root is expanded again so its first level stays visible; this
        /// relies on Build having added the root as Nodes[0].
        /// </summary>
        private void ciCollapseAll_Click(object sender, EventArgs e)
        {
            this.tvProperties.CollapseAll();
            this.tvProperties.Nodes[0].Expand();
        }

        /// <summary>
        /// Marks both code tabs stale and writes the edit back to StiOptions. Direct children of a
        /// category or of the grid root are top-level mirror properties, while deeper items such as
        /// a Font's Size are sub-values, so their parent property and its updated value are written
        /// instead.
        /// </summary>
        private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            if (e.ChangedItem != null)
            {
                this.changedCSharp = true;
                this.changedVB = true;
                if (e.ChangedItem.Parent != null && (e.ChangedItem.Parent.GridItemType == GridItemType.Category || e.ChangedItem.Parent.GridItemType == GridItemType.Root))
                {
                    SetNewValue(e.ChangedItem.Label, e.ChangedItem.Value);
                }
                else
                {
                    SetNewValue(e.ChangedItem.Parent.Label, e.ChangedItem.Parent.Value);
                }
            }
        }

        /// <summary>
        /// Writes the current StiOptions state to the chosen XML file; Options.xml is the suggested
        /// file name.
        /// </summary>
        private void biSave_Click(object sender, EventArgs e)
        {
            using (var fd = new SaveFileDialog())
            {
                fd.Filter = "Xml Files|*.xml";
                fd.FileName = "Options.xml";

                if (fd.ShowDialog() == DialogResult.OK)
                {
                    using (var stream = fd.OpenFile())
                    {
                        StiOptions.Save(stream);
                        stream.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Loads options from XML, rebuilds the tree and marks both code tabs stale. lastType is
        /// cleared before CheckPropertyGrid is called so the type comparison doesn't skip the
        /// refresh and the grid shows the newly loaded values.
        /// </summary>
        private void biOpen_Click(object sender, EventArgs e)
        {
            using (var fd = new OpenFileDialog())
            {
                fd.Filter = "Xml Files|*.xml";
                fd.RestoreDirectory = true;
                if (fd.ShowDialog() == DialogResult.OK)
                {
                    using (var stream = fd.OpenFile())
                    {
                        StiOptions.Load(stream);
                        Build();
                        this.changedCSharp = true;
                        this.changedVB = true;
                        stream.Close();
                        
                        String type = this.lastType;
                        this.lastType = null;
                        CheckPropertyGrid(type);
                    }
                }
            }
        }

        /// <summary>
        /// The copy button and its separator are shown only on the code tabs. Code is regenerated
        /// only when that tab's flag is set, so repeated tab switches without edits reuse the
        /// existing text.
        /// </summary>
        private void tabControl1_SelectedTabChanged(object sender, EventArgs e)
        {
            if (this.tabControl1.SelectedTab == this.tiCSharpCode)
            {
                biCopyToClipboard.Visible = true;
                separatorCopyToClipboard.Visible = true;
                if (this.changedCSharp)
                {
                    this.CSharpSyntaxEditor.Text = GetCode(true);
                    this.changedCSharp = false;
                }
            }
            else if (this.tabControl1.SelectedTab == this.tiVBCode)
            {
                biCopyToClipboard.Visible = true;
                separatorCopyToClipboard.Visible = true;
                if (this.changedVB)
                {
                    this.VBSyntaxEditor.Text = GetCode(false);
                    this.changedVB = false;
                }
            }
            else
            {
                biCopyToClipboard.Visible = false;
                separatorCopyToClipboard.Visible = false;
            }
            // Invalidating the toolbar forces a repaint after the two items change visibility.
            this.bar1.Invalidate();
        }

        private void biCopyToClipboard_Click(object sender, EventArgs e)
        {
            if (this.tabControl1.SelectedTab == this.tiCSharpCode)
            {
                Clipboard.SetText(this.CSharpSyntaxEditor.Text);
            }
            else if (this.tabControl1.SelectedTab == this.tiVBCode)
            {
                Clipboard.SetText(this.VBSyntaxEditor.Text);
            }
        }
        
        /// <summary>
        /// Stores window placement, grid width and find-tree height under the keys the constructor
        /// reads, then saves the settings.
        /// </summary>
        private void StiOptionsHelperForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            StiSettings.Load();
            StiFormHelper.SaveStateForm(this, "OptionsHelperWindow");
            StiSettings.Set(this.Name, "PropGridWidth", this.propertyGrid1.Width);
            StiSettings.Set(this.Name, "tvFindHeight", this.tvFind.Height);
            StiSettings.Save();
        }

        private void biClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void biAbout_Click(object sender, EventArgs e)
        {
            using (StiAboutForm form = new StiAboutForm())
            {
                form.ShowDialog();
            }
        }


        /// <summary>
        /// Enter in the search box runs the search, and marking the key handled keeps it from being
        /// processed further.
        /// </summary>
        private void tbFind_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                ProcessFindElement();
                return;
            }
        }

        private void btFind_Click(object sender, EventArgs e)
        {
            ProcessFindElement();
        }

        /// <summary>
        /// F3 in the option tree runs the same search again with the current search text.
        /// </summary>
        private void tvProperties_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)
            {
                e.Handled = true;
                ProcessFindElement();
            }            
        }

        /// <summary>
        /// The header node has no Tag and is ignored; selecting the stored class node raises
        /// BeforeSelect, which loads that class into the grid.
        /// </summary>
        private void tvFind_DoubleClick(object sender, EventArgs e)
        {
            if (this.tvFind.SelectedNode != null && this.tvFind.SelectedNode.Tag != null)
            {
                TreeNode node = (TreeNode)this.tvFind.SelectedNode.Tag;
                this.tvProperties.SelectedNode = node;
                this.tvProperties.Focus();
            }
        }
        #endregion
        
        #region Constructor & Destructor

        /// <summary>
        /// Order matters: localization defaults are loaded before Localize reads them, items must
        /// exist before Build, and propertiesFound must exist before any search. Design mode stops
        /// after InitializeComponent, so none of the runtime setup runs in the designer.
        /// </summary>
        public StiOptionsHelperForm()
        {
            StiOptions.Localization.LoadDefault();
            InitializeComponent();

            if (this.DesignMode)
            {
                return;
            }
            this.items = new List<itemHelper>();
            Point location = Point.Empty;
            Size size = this.Size;

            // Restores the saved window placement; StartPosition is set to Manual so the restored
            // location is used instead of the default placement.
            StiFormHelper.LoadStateForm(this, "OptionsHelperWindow", ref location, ref size);
            this.StartPosition = FormStartPosition.Manual;
            this.SetBoundsCore(location.X, location.Y, size.Width, size.Height, BoundsSpecified.All);

            StiSettings.Load();
            this.propertyGrid1.Width = StiSettings.GetInt(this.Name, "PropGridWidth", this.propertyGrid1.Width);
            this.tvFind.Height = StiSettings.GetInt(this.Name, "tvFindHeight", this.tvFind.Height);
            // The height just read is written back at once, so the setting is recorded even before
            // the form closes.
            StiSettings.Set(this.Name, "tvFindHeight", this.tvFind.Height);


            this.propertiesFound = new TreeNode("Properties Found:", 1, 1);
            this.tvFind.Nodes.Add(this.propertiesFound);
            this.propertiesFound.Expand();

            Build();
            Localize();

            // The syntax editor is resolved by name at run time, so the form still works with
            // plain text boxes when that assembly is not found.
            var r = StiTypeFinder.GetType("Stimulsoft.Editor.SyntaxEdit, Stimulsoft.Editor, Version=2016.1.0.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a");
            if (r != null)
            {
                try
                {
                    // Both editors are created with the components container, so Dispose also
                    // disposes them.
                    this.CSharpSyntaxEditor = StiActivator.CreateObject(r, new object[] { components }) as Control;
                    this.VBSyntaxEditor = StiActivator.CreateObject(r, new object[] { components }) as Control;

                    var method = r.GetMethod("InitializeForOptionHelper");
                    // The same initializer is called on both editors, with false for the C# editor
                    // and true for the VB editor.
                    method.Invoke(this.CSharpSyntaxEditor, new object[] { false });
                    method.Invoke(this.VBSyntaxEditor, new object[] { true });
                }
                catch
                {
                }
            }

            else
            {
                try
                {        
                    CSharpSyntaxEditor = new TextBox();
                    VBSyntaxEditor = new TextBox();
                    ((TextBox)CSharpSyntaxEditor).Multiline = true;
                    ((TextBox)VBSyntaxEditor).Multiline = true;
                    // The font assignment has its own try, so a failure there leaves the text
                    // boxes in place with their default font.
                    try
                    {
                        CSharpSyntaxEditor.Font = new Font("Courier New", 10);
                        VBSyntaxEditor.Font = new Font("Courier New", 10);
                    }
                    catch
                    {
                    }
                    CSharpSyntaxEditor.BackColor = SystemColors.Window;
                    VBSyntaxEditor.BackColor = SystemColors.Window;
                }

                catch
                {

                }
            }

            // Each editor fills its whole tab page; the pages are empty in the designer and
            // receive the editors only here.
            this.CSharpSyntaxEditor.Dock = DockStyle.Fill;
            this.VBSyntaxEditor.Dock = DockStyle.Fill;
            this.tiCSharpCode.Controls.Add(this.CSharpSyntaxEditor);
            this.tiVBCode.Controls.Add(this.VBSyntaxEditor);
        }

        /// <summary>
        /// Disposes the designer container, which holds the menus, the image list and the editors
        /// created in the constructor, before the base form disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
