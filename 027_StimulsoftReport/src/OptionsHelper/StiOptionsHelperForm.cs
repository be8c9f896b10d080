/*
 * Shows the static, serializable report options of StiOptions in a tree, lets the user edit them
 * in a property grid, and turns the values that differ from their defaults into C# or VB
 * initialization code. Build walks the nested option classes by reflection into tvProperties and
 * into the flat items list that the search uses. Selecting a class node builds a cached runtime
 * type that mirrors the class's serializable members, fills an instance with the current static
 * values, and shows it in the grid. Edits in the grid are written back to the static members and
 * mark both code views as stale. The code tabs rebuild their text only when they are opened while
 * stale.
 */
namespace OptionsHelper
{
	using System;
	using System.IO;
	using System.Linq;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Text;
	using System.Globalization;
	using System.Reflection;
	using System.Reflection.Emit;
	using System.Resources;
	using System.Collections;
	using Stimulsoft.Controls;
	using Stimulsoft.Report;
	using Stimulsoft.Base;
	using Stimulsoft.Base.Localization;
	using Stimulsoft.Report.Painters;
	using Stimulsoft.Report.Dialogs;
	using Stimulsoft.Report.Helpers;
	using Stimulsoft.Base.Serializing;
	using System.Collections.Generic;
	using stz = Stimulsoft.Report.Design.Intellisense;

	public class StiOptionsHelperForm : Stimulsoft.Controls.StiForm
    {
        #region class itemHelper
        /// <summary>
        /// One entry per class node in tvProperties, kept in a flat list so that a search can visit
        /// every class without walking the tree.
        /// </summary>
        private class itemHelper
        {
            #region Fields
            public string text;
            public TreeNode node;
            /// <summary>
            /// True only for the StiOptions root entry, which has no Tag and is skipped by
            /// ProcessFindElement.
            /// </summary>
            public bool isRoot;
			#endregion

			#region Constructor
			public itemHelper(string text, TreeNode node) : this(text, node, false)
			{
			}

			public itemHelper(string text, TreeNode node, bool isRoot)
			{
				this.text = text;
				this.node = node;
				this.isRoot = isRoot;
			}
			#endregion
		}
		#endregion

		#region VBCSharpHelper
		/// <summary>
		/// Supplies the literal spellings that differ between the two generated languages, chosen
		/// by the isCSharp flag that GetCode passes down.
		/// </summary>
		static private class VBCSharpHelper
		{
			static private class CSharp
			{
				static public string trueStr = "true";
				static public string falseStr = "false";
				static public string nullStr = "null";
				static public string newStr = "new";
				static public string endLine = ";\r\n";
				static public string floatStr = "f";
				static public string doubleStr = "d";
			}

			static private class VB
			{
				static public string trueStr = "True";
				static public string falseStr = "False";
				static public string nullStr = "Nothing";
				static public string newStr = "New";
				/// <summary>
				/// VB has no statement terminator, so a generated VB line ends with only a line
				/// break while a C# line ends with ";\r\n".
				/// </summary>
				static public string endLine = "\r\n";
				static public string floatStr = "F";
				/// <summary>
				/// VB double literals get no suffix, so 2.5 is emitted as "2.5" in VB and "2.5d" in
				/// C#.
				/// </summary>
				static public string doubleStr = string.Empty;
			}

			/// <summary>
			/// Maps a bool to the keyword of the chosen language, e.g. true gives "true" for C# and
			/// "True" for VB.
			/// </summary>
			static public string GetBool(bool isCSharp, bool value)
			{
				return value
					? (isCSharp ? CSharp.trueStr : VB.trueStr)
					: (isCSharp ? CSharp.falseStr : VB.falseStr);
			}

			static public string GetTrue(bool isCSharp)
			{
				return isCSharp ? CSharp.trueStr : VB.trueStr;
			}

			static public string GetFalse(bool isCSharp)
			{
				return isCSharp ? CSharp.falseStr : VB.falseStr;
			}

			static public string GetNull(bool isCSharp)
			{
				return isCSharp ? CSharp.nullStr : VB.nullStr;
			}

			static public string GetNew(bool isCSharp)
			{
				return isCSharp ? CSharp.newStr : VB.newStr;
			}

			static public string GetEndLine(bool isCSharp)
			{
				return isCSharp ? CSharp.endLine : VB.endLine;
			}

			static public string GetFloat(bool isCSharp)
			{
				return isCSharp ? CSharp.floatStr : VB.floatStr;
			}

			static public string GetDouble(bool isCSharp)
			{
				return isCSharp ? CSharp.doubleStr : VB.doubleStr;
			}
		}
		#endregion

		#region Options
		/// <summary>
		/// Assembly qualifier appended to every nested type name before it is passed to
		/// StiTypeFinder.GetType; BuildClass and GetCode skip a name whose lookup returns null.
		/// </summary>
		private const string versionInfo = "Version=2026.4.2.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd";

		/// <summary>
		/// Cache of generated grid types keyed by the '+'-separated nested type name; GetCustomType
		/// creates it on first use.
		/// </summary>
		private Hashtable types;
		/// <summary>
		/// Nested type name of the class now shown in the grid; SetNewValue uses it to know where
		/// edits go, and null means the grid is empty.
		/// </summary>
		private string lastType;

		/// <summary>
		/// Fixed header node in tvFind; search results are added under it and cleared before each
		/// search.
		/// </summary>
		private TreeNode propertiesFound;

		/// <summary>
		/// Both flags start true so that the first visit to each code tab generates its text; grid
		/// edits and loading a file set them again.
		/// </summary>
		private bool changedCSharp = true;
		private bool changedVB = true;

		/// <summary>
		/// Created in the constructor rather than in InitializeComponent and docked into the code
		/// tab pages.
		/// </summary>
		private stz.StiSyntaxCodeTextBox CSharpSyntaxEditor;
		private stz.StiSyntaxCodeTextBox VBSyntaxEditor;
		#endregion

		#region Methods.Localize()
		/// <summary>
		/// Replaces the designer's English captions with localized text; called after Build in the
		/// constructor.
		/// </summary>
		private void Localize()
        {
			this.ciExpandAll.Text = StiLocalization.Get("Report", "ExpandAll");
			this.ciCollapseAll.Text = StiLocalization.Get("Report", "CollapseAll");

			this.biOpen.Text = StiLocalization.Get("Buttons", "Open");
            this.biSave.Text = StiLocalization.Get("Buttons", "Save");
            this.biClose.Text = StiLocalization.Get("Buttons", "Close");

			this.tiProperties.Text = StiLocalization.Get("Panels", "Properties");
            this.tiVBCode.Text = "VB " + StiLocalization.Get("FormDesigner", "Code");
			this.tiCSharpCode.Text = "CSharp " + StiLocalization.Get("FormDesigner", "Code");
			this.btFind.Text = StiLocalization.Get("Editor", "Find");
		}
        #endregion

        #region Methods.Build()
        /// <summary>
        /// Flat list of the class entries built by Build, read by ProcessFindElement.
        /// </summary>
        private List<itemHelper> items;

		/// <summary>
		/// Rebuilds the whole class tree from the current StiOptions types; also called after a
		/// file is loaded.
		/// </summary>
		private void Build()
        {
			// Cleared first so that a rebuild after loading a file does not leave duplicate
			// entries for the search.
			this.items.Clear();

			this.tvProperties.SuspendLayout();
            // Image index 0 is the "Class.png" image, the first one added to imageList1.
            var root = new TreeNode("StiOptions", 0, 0);

            this.items.Add(new itemHelper("StiOptions", root, true));

            //build StiOption's properties
            var members = typeof(StiOptions).GetMembers(BindingFlags.Public).OrderBy(m => m.Name).Where(info => info.DeclaringType.IsClass);
            // Each public member name is tried as a nested class of StiOptions; BuildClass drops
            // names that do not resolve to a type.
            foreach (MemberInfo member in members)
            {
                BuildClass("Stimulsoft.Report.StiOptions", member.Name, root);
            }

			root.Expand();

			tvProperties.Nodes.Clear();
			tvProperties.Nodes.Add(root);

			this.tvProperties.ResumeLayout();
		}

        /// <summary>
        /// Recursively adds a node for the nested type parentType+typeStr, for example
        /// "Outer+Inner" under "Outer", and keeps the node only when it leads to serializable
        /// options.
        /// </summary>
        private void BuildClass(string parentType, string typeStr, TreeNode parentNode)
        {
            var fullTypeStr = $"{parentType}+{typeStr}";
            var typeName = $"{fullTypeStr}, Stimulsoft.Report, {versionInfo}";
            var type = StiTypeFinder.GetType(typeName, false);

            if (type != null)
            {
                var node = new TreeNode(typeStr, 0, 0);

                this.items.Add(new itemHelper(typeStr, node));
                // The Tag holds the '+'-separated nested name that CheckPropertyGrid, FindProperty
                // and AddSearch all read back.
                node.Tag = fullTypeStr;

                // Children are built before this node's own members are checked, so a class with
                // no serializable members of its own is still kept when a descendant was kept.
                foreach (MemberInfo member in type.GetMembers(BindingFlags.Public).OrderBy(m => m.Name).Where(info => info.DeclaringType.IsClass))
					BuildClass(fullTypeStr, member.Name, node);

                var props = type.GetProperties(BindingFlags.Static | BindingFlags.Public);
                
                // removeNode stays true only when no public static property and no public static
                // field carries StiSerializableAttribute; fields are checked only when properties
                // gave no hit.
                bool removeNode = props.Select(prop => prop.GetCustomAttributes(typeof(StiSerializableAttribute), false)).All(attrs => attrs.Length == 0);

                if (removeNode)
                {
                    var fields = type.GetFields(BindingFlags.Static | BindingFlags.Public);
                    removeNode = fields.Select(@field => @field.GetCustomAttributes(typeof(StiSerializableAttribute), false)).All(attrs => attrs.Length == 0);
                }

                // The node is attached to its parent only here, so a discarded node and its empty
                // subtree never reach the tree.
                if (node.Nodes.Count > 0 || !removeNode)
                    parentNode.Nodes.Add(node);
            }
        }
        #endregion

        #region Methods.CheckPropertyGrid()
        /// <summary>
        /// Fills the grid for the class named by classType; a null name, as for the root node,
        /// clears the grid and forgets lastType.
        /// </summary>
        private void CheckPropertyGrid(string classType)
        {
            if (classType == null)
            {
                this.propertyGrid1.SelectedObject = null;
                this.lastType = null;
                return;
            }

            // Selecting the same class again keeps the existing grid object; biOpen_Click clears
            // lastType to get past this check after loading new values.
            if (classType != this.lastType)
            {
                lastType = classType;

                Type customType = this.GetCustomType(this.lastType);
                // The generated type has a public parameterless constructor by default, so
                // Activator can create it directly.
                object obj = Activator.CreateInstance(customType);

                this.SetActualValues(obj, this.lastType);

                this.propertyGrid1.SelectedObject = obj;
            }
        }

        /// <summary>
        /// Copies the current static values of the option class into the matching instance
        /// properties of the generated object.
        /// </summary>
        private void SetActualValues(object customObject, string baseTypeStr)
        {
            var fullTypeStr = $"{baseTypeStr}, Stimulsoft.Report, {versionInfo}";

            Type baseType = StiTypeFinder.GetType(fullTypeStr, false);

            Type customObjectType = customObject.GetType();
            
            PropertyInfo[] props = customObjectType.GetProperties();

            foreach (PropertyInfo propInfo in props)
            {
                // A static property of the same name is preferred; a static field is read only
                // when no such property exists.
                var baseTypeProp = baseType.GetProperty(propInfo.Name);

                if (baseTypeProp != null)
                {
                    var value = baseTypeProp.GetValue(null, null);
                    propInfo.SetValue(customObject, value, null);
                }
                else
                {
                    var baseTypeField = baseType.GetField(propInfo.Name);
                    if (baseTypeField != null)
                    {
                        var value = baseTypeField.GetValue(null);
                        propInfo.SetValue(customObject, value, null);
                    }
                }
            }
        }

        /// <summary>
        /// Writes an edited value back to the static property, or failing that the static field, of
        /// the class in lastType.
        /// </summary>
        private void SetNewValue(string customPropertyName, object newValue)
        {
            // With no class selected there is no target type, so the edit is dropped.
            if (string.IsNullOrEmpty(this.lastType))
				return;

            var fullTypeStr = $"{this.lastType}, Stimulsoft.Report, {versionInfo}";

			Type baseType = StiTypeFinder.GetType(fullTypeStr, false);
            var prop = baseType.GetProperty(customPropertyName);
            
            if (prop != null)
            {
                prop.SetValue(null, newValue, null);
            }
            else
            {
                var field = baseType.GetField(customPropertyName);
                if (field is not null)
					field.SetValue(null, newValue);
            }
        }
        #endregion

        #region Methods.GetCustomType()
        /// <summary>
        /// Used as the parameter type when looking up the string constructors of
        /// DescriptionAttribute and CategoryAttribute.
        /// </summary>
        Type stringType = typeof(string);

        /// <summary>
        /// Returns the generated grid type for a class name, creating and caching it on the first
        /// request so later selections and searches reuse it.
        /// </summary>
        private Type GetCustomType(string baseTypeStr)
        {
            if (this.types == null)
				this.types = new Hashtable();

            Type customType = null;

            if (!this.types.ContainsKey(baseTypeStr))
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
        /// Emits a plain class whose instance properties mirror the serializable static members of
        /// the option class, so a PropertyGrid can edit them.
        /// </summary>
        private Type CreateCustomType(string baseTypeStr)
        {
            // create dynamic assembly
            AssemblyName assemblyName = new AssemblyName("StiAssembly");
            // Each call defines a new run-only dynamic assembly; GetCustomType's cache keeps this
            // to one call per class name.
            AssemblyBuilder newAssembly = AssemblyBuilder.DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.Run);
            ModuleBuilder moduleBuilder = newAssembly.DefineDynamicModule("StiModule");
            // The generated type takes the option class's nested name, so the grid shows the same
            // class name.
            TypeBuilder typeBuilder = moduleBuilder.DefineType(baseTypeStr, TypeAttributes.Public);

            MethodAttributes getSetAttr = MethodAttributes.Public | MethodAttributes.HideBySig;

            var fullTypeStr = $"{baseTypeStr}, Stimulsoft.Report, {versionInfo}";

            Type baseType = StiTypeFinder.GetType(fullTypeStr, false);

            // Both static properties and static fields become instance properties of the same
            // name.
            var members = baseType.GetMembers(BindingFlags.Static | BindingFlags.Public).Where(m => m is PropertyInfo || m is FieldInfo);
            
            foreach (MemberInfo member in members)
            {
                object[] attrs = member.GetCustomAttributes(true);

                // defaultValue
                var defaultValueAttr = attrs.FirstOrDefault(a => a is DefaultValueAttribute) as DefaultValueAttribute;
                // description
                var descriptionAttr = attrs.FirstOrDefault(a => a is DescriptionAttribute) as DescriptionAttribute;
                // category
                var categoryAttr = attrs.FirstOrDefault(a => a is CategoryAttribute) as CategoryAttribute;
                // serializable
                var serializableAttr = attrs.FirstOrDefault(a => a is StiSerializableAttribute) as StiSerializableAttribute;

                // Members without StiSerializableAttribute get no property, so they are neither
                // shown in the grid nor found by the search.
                if (serializableAttr != null)
                {
                    var name = member.Name;

                    var memberType = member is PropertyInfo p ? p.PropertyType : ((FieldInfo)member).FieldType;
                    // Private backing field named with a leading underscore, read and written by
                    // the emitted accessors.
                    FieldBuilder myField = typeBuilder.DefineField("_" + name, memberType, FieldAttributes.Private);
                    PropertyBuilder myProperty = typeBuilder.DefineProperty(name, PropertyAttributes.None, memberType, new[] { memberType });

                    MethodBuilder getMthdBldr = typeBuilder.DefineMethod("get_value", getSetAttr, memberType, Type.EmptyTypes);
                    MethodBuilder setMthdBldr = typeBuilder.DefineMethod("set_value", getSetAttr, null, new[] { memberType });

                    // Copying DefaultValueAttribute lets the PropertyGrid tell a changed value
                    // from its default and offer a reset.
                    if (defaultValueAttr != null)
                    {
                        var constructor = typeof(DefaultValueAttribute).GetConstructor(new[] { memberType });
                        
                        var defValueObj = defaultValueAttr != null ? defaultValueAttr.Value : null;

                        // The conversion is tried only when the default's runtime type matches
                        // neither the property type nor the underlying type of a nullable
                        // property; if ChangeType throws, the unconverted value is used.
                        if (defValueObj != null && myProperty.PropertyType != defValueObj.GetType() && Nullable.GetUnderlyingType(myProperty.PropertyType) != defValueObj.GetType())
                        {
							#region Fix for convert string to Nullable<Level>
							try
							{
                                defValueObj = Convert.ChangeType(defValueObj, myProperty.PropertyType);
							}
							catch
							{
							}
							#endregion
						}

                        CustomAttributeBuilder myCABuilder = new CustomAttributeBuilder(constructor, new[] { defValueObj });
                        myProperty.SetCustomAttribute(myCABuilder);
                    }

                    // Description and Category are copied so the grid shows the same help text and
                    // grouping as the option class.
                    if (descriptionAttr != null)
                    {
                        var ciAttrs = typeof(DescriptionAttribute).GetConstructor(new[] { this.stringType });
                        var aab = new CustomAttributeBuilder(ciAttrs, new object[] { descriptionAttr.Description });
                        myProperty.SetCustomAttribute(aab);
                    }

                    if (categoryAttr != null)
                    {
                        var ciAttrs = typeof(CategoryAttribute).GetConstructor(new[] { this.stringType });
                        var aab = new CustomAttributeBuilder(ciAttrs, new object[] { categoryAttr.Category });
                        myProperty.SetCustomAttribute(aab);
                    }

                    // Getter body: load this, load the backing field, return it.
                    var getMthd = getMthdBldr.GetILGenerator();
                    getMthd.Emit(OpCodes.Ldarg_0);
                    getMthd.Emit(OpCodes.Ldfld, myField);
                    getMthd.Emit(OpCodes.Ret);

                    // Setter body: load this and the incoming value, store it into the backing
                    // field, return.
                    var setMthd = setMthdBldr.GetILGenerator();
                    setMthd.Emit(OpCodes.Ldarg_0);
                    setMthd.Emit(OpCodes.Ldarg_1);
                    setMthd.Emit(OpCodes.Stfld, myField);
                    setMthd.Emit(OpCodes.Ret);

                    myProperty.SetGetMethod(getMthdBldr);
                    myProperty.SetSetMethod(setMthdBldr);
                }
            }

            // Finishes the type; the attributes and accessors must all be set before this call.
            return typeBuilder.CreateType();
        }
        #endregion

        #region Methods.GetCode()
        /// <summary>
        /// Builds the text of an InitializeOptions method that assigns every option whose current
        /// value differs from its default, in C# or VB per isCSharp.
        /// </summary>
        private string GetCode(bool isCSharp)
        {
            var code = new StringBuilder();
            // Brace lines are emitted for both languages; only the assignments use
            // language-specific literals.
            code.Append("private void InitializeOptions()\r\n{\r\n");

			var members = typeof(StiOptions).GetMembers(BindingFlags.Public).OrderBy(m => m.Name).Where(info => info.DeclaringType.IsClass);

			foreach (MemberInfo member in members)
			{
				GetCode("Stimulsoft.Report.StiOptions", member.Name, code, isCSharp);
			}
			
			code.Append("}");
            return code.ToString();
        }

        /// <summary>
        /// Appends the assignments for one nested class and, first, for every nested class under
        /// it, using the same name resolution as BuildClass.
        /// </summary>
        private void GetCode(string parentType, string typeStr, StringBuilder builder, bool isCSharp)
        {
			var fullTypeStr = $"{parentType}+{typeStr}";
            var typeName = $"{fullTypeStr}, Stimulsoft.Report, {versionInfo}";
            var type = StiTypeFinder.GetType(typeName, false);

            if (type != null)
            {
                MemberInfo[] members = type.GetMembers(BindingFlags.Public);

                foreach (MemberInfo member in members)
                {
                    // Nested classes are written before this class's own properties, so deeper
                    // options appear above their parent's.
                    if (member.DeclaringType.IsClass)
						GetCode(fullTypeStr, member.Name, builder, isCSharp);
                }

                // Only static properties are turned into code here; static fields are not visited.
                PropertyInfo[] props = type.GetProperties(BindingFlags.Static | BindingFlags.Public);

                foreach (PropertyInfo prop in props)
                {
                    object actualValue = null;

                    if (CheckAttributes(prop, ref actualValue))
						WriteCode(fullTypeStr, prop, actualValue, builder, isCSharp);
                }
            }
        }

        /// <summary>
        /// Decides whether a member goes into the generated code and hands back its current value
        /// through actualValue.
        /// </summary>
        private bool CheckAttributes(MemberInfo member, ref object actualValue)
        {
            object[] attributes = member.GetCustomAttributes(false);
            #region Check Attributes
            bool notSerializable = true;
			DefaultValueAttribute defaultValue = null;
            StiOptionsFontHelperAttribute fontHelper = null;

			foreach (var attr in attributes)
			{
				if (attr is StiSerializableAttribute)
					notSerializable = false;
				else if (attr is DefaultValueAttribute)
					defaultValue = attr as DefaultValueAttribute;
				else if (attr is StiOptionsFontHelperAttribute)
					fontHelper = attr as StiOptionsFontHelperAttribute;
			}
			#endregion

			if (notSerializable)
				return false;

			// Read only after the serializable check, so non-serializable members are never
			// evaluated.
			actualValue = member is PropertyInfo p ? p.GetValue(null, null) : ((FieldInfo)member).GetValue(null);

			#region skip default values
			if (defaultValue != null)
			{
				object value = defaultValue.Value;
				// object.Equals also treats two nulls as equal, so a null option with a null
				// default is skipped.
				if (Equals(value, actualValue))
					return false;
			}
			#endregion

			#region fontHelper
			// A Font equal to the built-in font picked by the attribute's index counts as a
			// default and is left out.
			if (fontHelper != null && CheckFont(fontHelper.Index, actualValue as System.Drawing.Font))
                return false;
            #endregion

            #region skip if size is empty
            // An empty Size (0 by 0) counts as unset and produces no line.
            if (actualValue is System.Drawing.Size)
            {
                if (((System.Drawing.Size)actualValue).IsEmpty)
                    return false;
            }
            #endregion

            return true;
        }

        /// <summary>
        /// Compares name, size and style only; unit, char set and the vertical flag are ignored. A
        /// null font never matches.
        /// </summary>
        public static bool CheckFont(int index, System.Drawing.Font font)
        {
            if (font is null)
				return false;

            var testFont = StiOptionsHelperForm.GetFont(index);
            return testFont.Name == font.Name && testFont.Size == font.Size && testFont.Style == font.Style;
        }

        /// <summary>
        /// Default fonts by index: 0 gives Arial 7, 1 gives Arial 10, 2 gives Arial 8; any other
        /// index gives null.
        /// </summary>
        private static System.Drawing.Font GetFont(int index)
        {
            switch (index)
            {
                case 0:
                    return new System.Drawing.Font("Arial", 7);
                case 1:
                    return new System.Drawing.Font("Arial", 10);
                case 2:
                    return new System.Drawing.Font("Arial", 8);
            }
            return null;
        }
        /// <summary>
        /// Appends one assignment line, formatting the value by the property's declared type.
        /// </summary>
        private void WriteCode(string fullTypeStr, PropertyInfo prop, object actualValue, StringBuilder builder, bool isCSharp)
        {
            // '+' becomes '.' to turn the reflection name into source syntax, e.g. "Outer+Inner"
            // gives "Outer.Inner.Name = ".
            builder.AppendFormat("    {0}.{1} = ", fullTypeStr.Replace('+', '.'), prop.Name);
            Type type = prop.PropertyType;
            
            // A null value is written as the language's null keyword regardless of the property
            // type.
            if (actualValue == null)
            {
                builder.AppendFormat(VBCSharpHelper.GetNull(isCSharp));
            }
            #region for PropertyType.IsEnum
            else if (type.IsEnum)
            {
                builder.AppendFormat("{0}.{1}", type.FullName, actualValue.ToString());
            }
            #endregion
            #region for PropertyType Type Nullable<StiLevel>
            else if (type == typeof(StiLevel?))
            {
                // Nullable enums fail the IsEnum test above, so StiLevel? gets its own case with
                // the enum type name written out.
                builder.AppendFormat("{0}.{1}", "Stimulsoft.Base.StiLevel", actualValue.ToString());
            }
            #endregion
            #region for PropertyType Type String
            else if (type == typeof(string))
            {
                builder.AppendFormat("\"{0}\"", (string)actualValue);
            }
            #endregion
            #region for PropertyType Type Bolean
            else if (type == typeof(bool))
            {
                var boolValue = (bool)actualValue;
                builder.AppendFormat("{0}", VBCSharpHelper.GetBool(isCSharp, boolValue));
            }
            #endregion
            #region for PropertyType Type Int32
            else if (type == typeof(int))
            {
                builder.AppendFormat("{0}", (int)actualValue);
            }
            #endregion
            #region for PropertyType Type Single
            else if (type == typeof(float))
            {
                // Invariant culture keeps '.' as the decimal separator, e.g. 1.5 gives "1.5f" in
                // C# and "1.5F" in VB.
                builder.AppendFormat(CultureInfo.InvariantCulture, "{0}{1}", (float)actualValue, VBCSharpHelper.GetFloat(isCSharp));
            }
            #endregion
            #region for PropertyType Type Double
            else if (type == typeof(double))
            {
                builder.AppendFormat(CultureInfo.InvariantCulture, "{0}{1}", (double)actualValue, VBCSharpHelper.GetDouble(isCSharp));
            }
            #endregion
            #region for PropertyType Type Font
            else if (type == typeof(System.Drawing.Font))
            {
                var font = (System.Drawing.Font)actualValue;
                // Produces a full Font constructor call, e.g. new Font("Arial", 8f,
                // System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 1, false)
                // for C#.
                builder.AppendFormat(CultureInfo.InvariantCulture, "{0} Font(\"{1}\", {2}{3}, System.Drawing.FontStyle.{4}, System.Drawing.GraphicsUnit.{5}, {6}, {7})"
                    , VBCSharpHelper.GetNew(isCSharp), font.Name, font.Size, VBCSharpHelper.GetFloat(isCSharp), font.Style, font.Unit
                    , font.GdiCharSet, VBCSharpHelper.GetBool(isCSharp, font.GdiVerticalFont));    
            }
            #endregion
            #region for PropertyType Type Size
            else if (type == typeof(System.Drawing.Size))
            {
                var sz = (System.Drawing.Size)actualValue;
                // For example a 100 by 50 size gives "new Size(100, 50)" in C# and "New Size(100,
                // 50)" in VB.
                builder.AppendFormat("{0} Size({1}, {2})", VBCSharpHelper.GetNew(isCSharp), sz.Width, sz.Height);
            }
            #endregion
            #region for PropertyType Type Byte
            else if (type == typeof(byte))
            {
                builder.AppendFormat("{0}", (byte)actualValue);
            }
            #endregion
            #region for PropertyType Type Char
            else if (type == typeof(char))
            {
                builder.AppendFormat("{0}", (char)actualValue);
            }
            #endregion
            #region for Object
            else if (type == typeof(object))
            {
                // An object-typed option is written only when its
                // StiOptionsUniversalTypeObjectAttribute marks it as Enum; the value's runtime
                // enum type supplies the name.
                var attrs = prop.GetCustomAttributes(typeof(StiOptionsUniversalTypeObjectAttribute), true);
                if (attrs.Length > 0)
                {
                    var attr = attrs[0] as StiOptionsUniversalTypeObjectAttribute;
                    var universalType = attr.UniversalType;

                    if (universalType == StiOptionsUniversalType.Enum)
                    {
                        builder.AppendFormat("{0}.{1}", actualValue.GetType().FullName, actualValue.ToString());
                    }
                }
            }
            #endregion

            // Terminates every assignment, whichever branch above ran.
            builder.Append(VBCSharpHelper.GetEndLine(isCSharp));
        }
        #endregion

        #region Methods.ProcessFindElement
        /// <summary>
        /// Searches the serializable option names of all classes for the text in tbFind and lists
        /// the hits in tvFind, hiding the results pane when there are none.
        /// </summary>
        private void ProcessFindElement()
        {
            this.propertiesFound.Nodes.Clear();

            if (this.tbFind.Text.Length > 0)
            {
                // Lower-cased once here; FindProperty compares it against lower-cased property
                // names, so the match ignores case.
                this.textFind = tbFind.Text.ToLowerInvariant();

                foreach (itemHelper helper in items)
                {
					// The root entry has no Tag to look up, so only class entries are searched.
					if (!helper.isRoot)
						FindProperty(helper);
                }
				
                // textFind is only meaningful during the loop above.
                this.textFind = null;
            }

            // An empty query also lands here, since no search ran and the result list was cleared.
            if (this.propertiesFound.Nodes.Count == 0)
            {
                this.horizontalSplitter.Visible = false;
                this.tvFind.Visible = false;

				MessageBox.Show("The specified text was not found. Text : " + this.tbFind.Text, StiLocalization.Get("Editor", "titleFind"), MessageBoxButtons.OK);                
				this.tbFind.Focus();
            }
            else
            {
                this.horizontalSplitter.Visible = true;
                this.tvFind.Visible = true;
                this.tvFind.Focus();
            }
        }

        /// <summary>
        /// Uses the generated grid type, so only serializable members can match.
        /// </summary>
        private void FindProperty(itemHelper helper)
        {
            Type type = GetCustomType((string)helper.node.Tag);
            object obj = Activator.CreateInstance(type);
            PropertyInfo[] props = type.GetProperties();

            foreach (PropertyInfo prop in props)
            {
                if (prop.Name.ToLower().Contains(this.textFind))
					AddSearch(prop.Name, helper.node);
            }
        }

        /// <summary>
        /// Adds a result showing the dotted path, e.g. "Outer+Inner" plus "Name" gives
        /// "Outer.Inner.Name".
        /// </summary>
        private void AddSearch(string text, TreeNode node)
        {
            var fullTypeStr = $"{((string)node.Tag).Replace('+', '.')}.{text}";
            var searchNode = new TreeNode(fullTypeStr, 1, 1);
            // The Tag keeps the class node so tvFind_DoubleClick can select it in the main tree.
            searchNode.Tag = node;

            this.propertiesFound.Nodes.Add(searchNode);
        }
        #endregion

        #region Handlers
        private void miCopy_Click(System.Object sender, System.EventArgs e)
        {
            if (this.tvFind.SelectedNode != null)
                Clipboard.SetText(this.tvFind.SelectedNode.Text);
        }

        /// <summary>
        /// Runs before the selection changes, so the grid shows the class being selected; the root
        /// node has no Tag and clears the grid.
        /// </summary>
        private void tvProperties_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Node != null)
                CheckPropertyGrid(e.Node.Tag as string);
        }

        private void ciExpandAll_Click(Object sender, EventArgs e)
        {
            this.tvProperties.ExpandAll();
        }

        private void ciCollapseAll_Click(Object sender, EventArgs e)
        {
            this.tvProperties.CollapseAll();
			// Re-expands the root so the top-level classes stay visible; Build always leaves
			// exactly one root node.
			this.tvProperties.Nodes[0].Expand();
        }

		/// <summary>
		/// Keeps the static option in step with each grid edit and marks both code views for
		/// regeneration.
		/// </summary>
		private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			if (e.ChangedItem != null)
			{
                this.changedCSharp = true;
                this.changedVB = true;
                // A property right under a category or the grid root is a member of the option
                // class; anything deeper is a sub-property, such as a part of a Font or Size, so
                // the parent's label and whole value are written back instead.
                if (e.ChangedItem.Parent != null && (e.ChangedItem.Parent.GridItemType == GridItemType.Category || e.ChangedItem.Parent.GridItemType == GridItemType.Root))
					SetNewValue(e.ChangedItem.Label, e.ChangedItem.Value);
				else
					SetNewValue(e.ChangedItem.Parent.Label, e.ChangedItem.Parent.Value);
			}
		}

		/// <summary>
		/// Saves all current option values to an XML file chosen by the user.
		/// </summary>
		private void biSave_Click(Object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "Xml Files|*.xml";
                dialog.FileName = "Options.xml";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    using (Stream file = dialog.OpenFile())
                    {
                        // StiOptions.Save writes from the static values, which grid edits have
                        // already updated.
                        StiOptions.Save(file);
                        file.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Loads option values from XML, then rebuilds the tree, marks the code stale and refreshes
        /// the grid with the new values.
        /// </summary>
        private void biOpen_Click(Object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Xml Files|*.xml";
                dialog.RestoreDirectory = true;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    using (Stream file = dialog.OpenFile())
                    {
                        StiOptions.Load(file);
                        this.Build();
                        this.changedCSharp = true;
                        this.changedVB = true;
                        file.Close();

                        // Clearing lastType makes CheckPropertyGrid rebuild the grid object even
                        // though the class name is unchanged.
                        string lastTypeTmp = this.lastType;
                        this.lastType = null;
                        CheckPropertyGrid(lastTypeTmp);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the copy button only on the two code tabs and generates a tab's code when it is
        /// opened while stale.
        /// </summary>
        private void tabControl1_SelectedTabChanged(object sender, EventArgs e)
        {
            if (this.tabControl1.SelectedTab is TabPage page && page == this.tiCSharpCode)
            {
                this.biCopyToClipboard.Visible = true;
                this.separatorCopyToClipboard.Visible = true;

                #region GenerateCode for CSharp
                // Code is regenerated only after a change, so switching tabs alone keeps the
                // existing text.
                if (this.changedCSharp)
                {
                    this.CSharpSyntaxEditor.Text = GetCode(true);
                    this.changedCSharp = false;
                }
                #endregion
            }
            else if (this.tabControl1.SelectedTab is TabPage page1 && page1 == this.tiVBCode)
            {
                this.biCopyToClipboard.Visible = true;
                this.separatorCopyToClipboard.Visible = true;

                #region GenerateCode for VB
                if (this.changedVB)
                {
                    this.VBSyntaxEditor.Text = GetCode(false);
                    this.changedVB = false;
                }
                #endregion
            }
            else
            {
                this.biCopyToClipboard.Visible = false;
                this.separatorCopyToClipboard.Visible = false;
            }

            // Repaints the toolbar after the visibility changes above.
            this.bar1.Invalidate();
        }

        /// <summary>
        /// Copies the text of whichever code tab is active; on the properties tab nothing is
        /// copied.
        /// </summary>
        private void biCopyToClipboard_Click(object sender, EventArgs e)
        {
            if (this.tabControl1.SelectedTab == this.tiCSharpCode)
                Clipboard.SetText(this.CSharpSyntaxEditor.Text);
            else if (this.tabControl1.SelectedTab == this.tiVBCode)
                Clipboard.SetText(this.VBSyntaxEditor.Text);
        }

        /// <summary>
        /// Stores window placement, grid width and result-pane height under this form's name.
        /// </summary>
        private void StiOptionsHelperForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            #region Save
            // Stored settings are loaded first, then this form's values are set and the whole
            // store is saved.
            StiSettings.Load();
            StiFormHelper.SaveStateForm(this, "OptionsHelperWindow", false);
            StiSettings.Set(this.Name, "PropGridWidth", this.propertyGrid1.Width, false);
            StiSettings.Set(this.Name, "tvFindHeight", this.tvFind.Height, false);
            StiSettings.Save();
            #endregion
        }

        private void biClose_Click(Object sender, EventArgs e)
        {
            this.Close();
        }

        private void biAbout_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Enter runs the search; marking the key handled stops further handling of it.
        /// </summary>
        private void tbFind_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                ProcessFindElement();
            }
        }

        private void btFind_Click(object sender, EventArgs e)
        {
            ProcessFindElement();
        }

        /// <summary>
        /// F3 in the class tree repeats the search with the current text.
        /// </summary>
        private void tvProperties_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)
            {
                e.Handled = true;
                this.ProcessFindElement();
            }
        }

        /// <summary>
        /// Jumps from a search hit to its class node, which fires BeforeSelect and loads that class
        /// into the grid.
        /// </summary>
        private void tvFind_DoubleClick(object sender, EventArgs e)
        {
			if (tvFind.SelectedNode != null && tvFind.SelectedNode.Tag != null)
			{
				var node = tvFind.SelectedNode.Tag as TreeNode;
				this.tvProperties.SelectedNode = node;
				this.tvProperties.Focus();
			}
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Sets up the controls, restores saved layout, builds the class tree and adds the two code
        /// editors.
        /// </summary>
        public StiOptionsHelperForm()
		{
			// Default localization is loaded before InitializeComponent and Localize read any
			// localized text.
			StiOptions.Localization.LoadDefault();
			InitializeComponent();

            // In the designer the form stops here, with no tree, settings or editors.
            if (this.DesignMode)
                return;

            // The list must exist before Build, which clears it.
            this.items = new List<itemHelper>();

            var point = System.Drawing.Point.Empty;
            var size = Size;
            // Placement stored from an earlier session, if any, replaces the initial point and
            // size.
            StiFormHelper.LoadStateForm(this, "OptionsHelperWindow", ref point, ref size, false);
            // Manual start position is needed so Windows keeps the restored bounds set below.
            StartPosition = FormStartPosition.Manual;
            SetBoundsCore(point.X, point.Y, size.Width, size.Height, BoundsSpecified.All);

            #region Load
            StiSettings.Load();
            // Stored sizes fall back to the designer sizes when no value is saved.
            this.propertyGrid1.Width = StiSettings.GetInt(Name, "PropGridWidth", this.propertyGrid1.Width, false);
			this.tvFind.Height = StiSettings.GetInt(this.Name, "tvFindHeight", this.tvFind.Height, false);
			StiSettings.Set(Name, "tvFindHeight", this.tvFind.Height, false);
            #endregion

            // Image index 1 is "Property.png"; the header node exists before any search needs it.
            this.propertiesFound = new TreeNode("Properties Found:", 1, 1);
            this.tvFind.Nodes.Add(this.propertiesFound);
            this.propertiesFound.Expand();

            // Build runs before Localize, and both after the header node exists.
            Build();
            Localize();

            this.CSharpSyntaxEditor = new stz.StiSyntaxCodeTextBox();
            this.CSharpSyntaxEditor.BackColor = Stimulsoft.Base.Drawing.StiUX.InputBackground;
            this.CSharpSyntaxEditor.ForeColor = Stimulsoft.Base.Drawing.StiUX.InputForeground;
            this.CSharpSyntaxEditor.Language = stz.StiCodeLanguage.CSharp;
			this.CSharpSyntaxEditor.ShowLineNumbers = false;
            this.CSharpSyntaxEditor.Dock = DockStyle.Fill;

            this.VBSyntaxEditor = new stz.StiSyntaxCodeTextBox();
            this.VBSyntaxEditor.BackColor = Stimulsoft.Base.Drawing.StiUX.InputBackground;
            this.VBSyntaxEditor.ForeColor = Stimulsoft.Base.Drawing.StiUX.InputForeground;
            this.VBSyntaxEditor.Language = stz.StiCodeLanguage.VB;
            this.VBSyntaxEditor.ShowLineNumbers = false;
            this.VBSyntaxEditor.Dock = DockStyle.Fill;

			// If Courier New cannot be created, the editors keep their default font.
			try
            {
                this.CSharpSyntaxEditor.Font = new System.Drawing.Font("Courier New", 10F);
                this.VBSyntaxEditor.Font = new System.Drawing.Font("Courier New", 10F);
            }
			catch {
			}

			// The editors are docked to fill their tab pages.
			this.tiCSharpCode.Controls.Add(this.CSharpSyntaxEditor);
            this.tiVBCode.Controls.Add(this.VBSyntaxEditor);

        }
		#endregion
		#region IDisposable.Override
		/// <summary>
		/// Releases the designer component container, then lets the base form dispose its controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region ComponentCode
		private IContainer components;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStrip bar1;
        private System.Windows.Forms.ToolStripButton biOpen;
        private System.Windows.Forms.ToolStripButton biSave;
		private System.Windows.Forms.ToolStripSeparator separatorCopyToClipboard;
		private System.Windows.Forms.ToolStripButton biCopyToClipboard;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripTextBox tbFind;
		private System.Windows.Forms.ToolStripButton btFind;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripButton biClose;
		private System.Windows.Forms.ToolStripButton biAbout;
		private System.Windows.Forms.ContextMenuStrip contextMenu1;
		private System.Windows.Forms.ToolStripMenuItem ciExpandAll;
		private System.Windows.Forms.ToolStripMenuItem ciCollapseAll;
		private System.Windows.Forms.TreeView tvFind;
		private System.Windows.Forms.TreeView tvProperties;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tiProperties;
		private System.Windows.Forms.TabPage tiCSharpCode;
		private System.Windows.Forms.TabPage tiVBCode;
		private System.Windows.Forms.Splitter verticalSplitter;
		private System.Windows.Forms.PropertyGrid propertyGrid1;
		private System.Windows.Forms.Splitter horizontalSplitter;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem miCopy;
        /// <summary>
        /// Lower-cased search text, set only while ProcessFindElement runs and otherwise null.
        /// </summary>
        public string textFind;
        
        /// <summary>
        /// Designer layout: the tree fills the properties tab, the grid is docked right behind a
        /// splitter, and the search results tree with its splitter is docked at the bottom and
        /// starts hidden; the copy button and its separator also start hidden until a code tab is
        /// opened.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenu1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ciExpandAll = new System.Windows.Forms.ToolStripMenuItem();
            this.ciCollapseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tvFind = new System.Windows.Forms.TreeView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.bar1 = new System.Windows.Forms.ToolStrip();
            this.biOpen = new System.Windows.Forms.ToolStripButton();
            this.biSave = new System.Windows.Forms.ToolStripButton();
            this.separatorCopyToClipboard = new System.Windows.Forms.ToolStripSeparator();
            this.biCopyToClipboard = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tbFind = new System.Windows.Forms.ToolStripTextBox();
            this.btFind = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.biClose = new System.Windows.Forms.ToolStripButton();
            this.biAbout = new System.Windows.Forms.ToolStripButton();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tiProperties = new System.Windows.Forms.TabPage();
            this.tvProperties = new System.Windows.Forms.TreeView();
            this.verticalSplitter = new System.Windows.Forms.Splitter();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.horizontalSplitter = new System.Windows.Forms.Splitter();
            this.tiCSharpCode = new System.Windows.Forms.TabPage();
            this.tiVBCode = new System.Windows.Forms.TabPage();
            this.contextMenu1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.bar1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tiProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenu1
            // 
            this.contextMenu1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.contextMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ciExpandAll,
            this.ciCollapseAll});
            this.contextMenu1.Name = "contextMenu1";
            this.contextMenu1.Size = new System.Drawing.Size(213, 80);
            // 
            // ciExpandAll
            // 
            this.ciExpandAll.Name = "ciExpandAll";
            this.ciExpandAll.Size = new System.Drawing.Size(212, 38);
            this.ciExpandAll.Text = "Expand All";
            this.ciExpandAll.Click += new System.EventHandler(this.ciExpandAll_Click);
            // 
            // ciCollapseAll
            // 
            this.ciCollapseAll.Name = "ciCollapseAll";
            this.ciCollapseAll.Size = new System.Drawing.Size(212, 38);
            this.ciCollapseAll.Text = "Collapse All";
            this.ciCollapseAll.Click += new System.EventHandler(this.ciCollapseAll_Click);
            // 
            // imageList1
            // 
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.Add("Class.png", Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.OptionsHelperClass.png", false, Stimulsoft.Base.Drawing.StiErrorProcessing.ReturnNull));
            this.imageList1.Images.Add("Property.png", Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.OptionsHelperProperty.png", false, Stimulsoft.Base.Drawing.StiErrorProcessing.ReturnNull));
            this.imageList1.Images.Add("VB.png", Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.OptionsHelperVB.png", false, Stimulsoft.Base.Drawing.StiErrorProcessing.ReturnNull));
            this.imageList1.Images.Add("CSharp.png", Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.OptionsHelperCSharp.png", false, Stimulsoft.Base.Drawing.StiErrorProcessing.ReturnNull));
            // 
            // tvFind
            // 
            this.tvFind.ContextMenuStrip = this.contextMenuStrip1;
            this.tvFind.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tvFind.ImageIndex = 0;
            this.tvFind.ImageList = this.imageList1;
            this.tvFind.Location = new System.Drawing.Point(6, 610);
            this.tvFind.Margin = new System.Windows.Forms.Padding(6);
            this.tvFind.Name = "tvFind";
            this.tvFind.SelectedImageIndex = 0;
            this.tvFind.Size = new System.Drawing.Size(1558, 183);
            this.tvFind.TabIndex = 27;
            this.tvFind.Visible = false;
            this.tvFind.DoubleClick += new System.EventHandler(this.tvFind_DoubleClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miCopy});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(144, 42);
            // 
            // miCopy
            // 
            this.miCopy.Name = "miCopy";
            this.miCopy.Size = new System.Drawing.Size(143, 38);
            this.miCopy.Text = "Copy";
            this.miCopy.Click += new System.EventHandler(this.miCopy_Click);
            // 
            // bar1
            // 
            this.bar1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.bar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.biOpen,
            this.biSave,
            this.separatorCopyToClipboard,
            this.biCopyToClipboard,
            this.toolStripSeparator1,
            this.tbFind,
            this.btFind,
            this.toolStripSeparator3,
            this.biClose,
            this.biAbout});
            this.bar1.Location = new System.Drawing.Point(0, 0);
            this.bar1.Name = "bar1";
            this.bar1.Padding = new System.Windows.Forms.Padding(0, 0, 4, 0);
            this.bar1.Size = new System.Drawing.Size(1586, 42);
            this.bar1.TabIndex = 77;
            this.bar1.Text = "toolStrip1";
            // 
            // biOpen
            // 
            this.biOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.biOpen.Name = "biOpen";
            this.biOpen.Size = new System.Drawing.Size(77, 36);
            this.biOpen.Text = "Open";
            this.biOpen.Click += new System.EventHandler(this.biOpen_Click);
            // 
            // biSave
            // 
            this.biSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.biSave.Name = "biSave";
            this.biSave.Size = new System.Drawing.Size(68, 36);
            this.biSave.Text = "Save";
            this.biSave.Click += new System.EventHandler(this.biSave_Click);
            // 
            // separatorCopyToClipboard
            // 
            this.separatorCopyToClipboard.Name = "separatorCopyToClipboard";
            this.separatorCopyToClipboard.Size = new System.Drawing.Size(6, 42);
            this.separatorCopyToClipboard.Visible = false;
            // 
            // biCopyToClipboard
            // 
            this.biCopyToClipboard.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.biCopyToClipboard.Name = "biCopyToClipboard";
            this.biCopyToClipboard.Size = new System.Drawing.Size(215, 36);
            this.biCopyToClipboard.Text = "Copy To Clipboard";
            this.biCopyToClipboard.Visible = false;
            this.biCopyToClipboard.Click += new System.EventHandler(this.biCopyToClipboard_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 42);
            // 
            // tbFind
            // 
            this.tbFind.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbFind.Name = "tbFind";
            this.tbFind.Size = new System.Drawing.Size(458, 42);
            this.tbFind.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbFind_KeyDown);
            // 
            // btFind
            // 
            this.btFind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btFind.Image = Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.OptionsHelperFindClose.png", false, Stimulsoft.Base.Drawing.StiErrorProcessing.ReturnNull);
            this.btFind.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btFind.Name = "btFind";
            this.btFind.Size = new System.Drawing.Size(64, 36);
            this.btFind.Text = "Find";
            this.btFind.Click += new System.EventHandler(this.btFind_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 42);
            // 
            // biClose
            // 
            this.biClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.biClose.Image = Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.OptionsHelperFindClose.png", false, Stimulsoft.Base.Drawing.StiErrorProcessing.ReturnNull);
            this.biClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.biClose.Name = "biClose";
            this.biClose.Size = new System.Drawing.Size(76, 36);
            this.biClose.Text = "Close";
            this.biClose.Click += new System.EventHandler(this.biClose_Click);
            // 
            // biAbout
            // 
            this.biAbout.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.biAbout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.biAbout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.biAbout.Name = "biAbout";
            this.biAbout.Size = new System.Drawing.Size(46, 36);
            this.biAbout.Text = "toolStripButton6";
            this.biAbout.Click += new System.EventHandler(this.biAbout_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tiProperties);
            this.tabControl1.Controls.Add(this.tiCSharpCode);
            this.tabControl1.Controls.Add(this.tiVBCode);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.ImageList = this.imageList1;
            this.tabControl1.Location = new System.Drawing.Point(0, 42);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(6);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1586, 846);
            this.tabControl1.TabIndex = 78;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedTabChanged);
            // 
            // tiProperties
            // 
            this.tiProperties.Controls.Add(this.tvProperties);
            this.tiProperties.Controls.Add(this.verticalSplitter);
            this.tiProperties.Controls.Add(this.propertyGrid1);
            this.tiProperties.Controls.Add(this.horizontalSplitter);
            this.tiProperties.Controls.Add(this.tvFind);
            this.tiProperties.ImageKey = "Property.png";
            this.tiProperties.Location = new System.Drawing.Point(8, 39);
            this.tiProperties.Margin = new System.Windows.Forms.Padding(6);
            this.tiProperties.Name = "tiProperties";
            this.tiProperties.Padding = new System.Windows.Forms.Padding(6);
            this.tiProperties.Size = new System.Drawing.Size(1570, 799);
            this.tiProperties.TabIndex = 0;
            this.tiProperties.Text = "Properties";
            this.tiProperties.UseVisualStyleBackColor = true;
            // 
            // tvProperties
            // 
            this.tvProperties.ContextMenuStrip = this.contextMenu1;
            this.tvProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvProperties.ImageIndex = 0;
            this.tvProperties.ImageList = this.imageList1;
            this.tvProperties.Location = new System.Drawing.Point(6, 6);
            this.tvProperties.Margin = new System.Windows.Forms.Padding(6);
            this.tvProperties.Name = "tvProperties";
            this.tvProperties.SelectedImageIndex = 0;
            this.tvProperties.Size = new System.Drawing.Size(1054, 598);
            this.tvProperties.TabIndex = 32;
            this.tvProperties.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvProperties_BeforeSelect);
            this.tvProperties.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvProperties_KeyDown);
            // 
            // verticalSplitter
            // 
            this.verticalSplitter.Dock = System.Windows.Forms.DockStyle.Right;
            this.verticalSplitter.Location = new System.Drawing.Point(1060, 6);
            this.verticalSplitter.Margin = new System.Windows.Forms.Padding(6);
            this.verticalSplitter.Name = "verticalSplitter";
            this.verticalSplitter.Size = new System.Drawing.Size(6, 598);
            this.verticalSplitter.TabIndex = 31;
            this.verticalSplitter.TabStop = false;
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Right;
            this.propertyGrid1.Location = new System.Drawing.Point(1066, 6);
            this.propertyGrid1.Margin = new System.Windows.Forms.Padding(6);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(498, 598);
            this.propertyGrid1.TabIndex = 30;
            this.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
            // 
            // horizontalSplitter
            // 
            this.horizontalSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.horizontalSplitter.Location = new System.Drawing.Point(6, 604);
            this.horizontalSplitter.Margin = new System.Windows.Forms.Padding(6);
            this.horizontalSplitter.Name = "horizontalSplitter";
            this.horizontalSplitter.Size = new System.Drawing.Size(1558, 6);
            this.horizontalSplitter.TabIndex = 28;
            this.horizontalSplitter.TabStop = false;
            this.horizontalSplitter.Visible = false;
            // 
            // tiCSharpCode
            // 
            this.tiCSharpCode.ImageKey = "CSharp.png";
            this.tiCSharpCode.Location = new System.Drawing.Point(8, 39);
            this.tiCSharpCode.Margin = new System.Windows.Forms.Padding(6);
            this.tiCSharpCode.Name = "tiCSharpCode";
            this.tiCSharpCode.Padding = new System.Windows.Forms.Padding(6);
            this.tiCSharpCode.Size = new System.Drawing.Size(1570, 793);
            this.tiCSharpCode.TabIndex = 1;
            this.tiCSharpCode.Text = "CSharp Code";
            this.tiCSharpCode.UseVisualStyleBackColor = true;
            // 
            // tiVBCode
            // 
            this.tiVBCode.ImageKey = "VB.png";
            this.tiVBCode.Location = new System.Drawing.Point(8, 39);
            this.tiVBCode.Margin = new System.Windows.Forms.Padding(6);
            this.tiVBCode.Name = "tiVBCode";
            this.tiVBCode.Padding = new System.Windows.Forms.Padding(6);
            this.tiVBCode.Size = new System.Drawing.Size(1570, 793);
            this.tiVBCode.TabIndex = 2;
            this.tiVBCode.Text = "VB Code";
            this.tiVBCode.UseVisualStyleBackColor = true;
            // 
            // StiOptionsHelperForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1586, 888);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.bar1);
            this.Icon = Stimulsoft.Base.Drawing.StiIconUtils.GetIcon("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.StiOptionsHelperForm.ico");
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiOptionsHelperForm";
            this.Text = "Options Helper";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.StiOptionsHelperForm_FormClosing);
            this.contextMenu1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.bar1.ResumeLayout(false);
            this.bar1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tiProperties.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
