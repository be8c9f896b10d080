/*
 * Runs every enabled comparison rule over two reports and gathers the differences they report. A
 * static registry of rule instances is built once on first use. CompareReport sorts the enabled
 * rules by the object category they declare and compares the reports themselves. It then pairs
 * components, business objects, databases, data sources, relations, variables and styles across
 * the two reports and hands each pair to the matching rules. Pairing starts from report1 and takes
 * the first report2 counterpart that passes that category's match test, so objects present in only
 * one report get no per-object comparison here.
 */
#region Using

using System.Collections;
using System.ComponentModel;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using System.Collections.Generic;

#endregion


namespace Stimulsoft.Report.Compare
{
    #region StiCompareEngine
    /// <summary>
    /// Allows you to compare the report.
    /// </summary>
    public class StiCompareEngine
    {
        #region	Fields
        /// <summary>
        /// Holds one instance per rule; the same instances are reused by every CompareReport call.
        /// </summary>
        private static List<StiCompare> compares;
        #endregion

        #region Properties
        public static List<StiCompare> Compares
        {
            get
            {
                // Built on first read; after that the same list and the same instances are
                // returned.
                if (compares == null)
                {
                    StiCompareEngine.CreateCompares();
                }
                return StiCompareEngine.compares;
            }
        }
        #endregion

        #region	Methods
        /// <summary>
        /// The order of additions is the order in which rules of one category run, and so the order
        /// of their results within each stage of CompareReport.
        /// </summary>
        private static void CreateCompares()
        {
            StiCompareEngine.compares = new List<StiCompare>();

            // Type Report.
            StiCompareEngine.compares.Add(new StiReportPropertiesCompare());
            StiCompareEngine.compares.Add(new StiReportDifferentComponentsCompare());
            StiCompareEngine.compares.Add(new StiReportDifferentVariableCompare());
            StiCompareEngine.compares.Add(new StiReportDifferentDataSourceCompare());
            StiCompareEngine.compares.Add(new StiReportDifferentDataRelationCompare());
            StiCompareEngine.compares.Add(new StiDataSourceDifferentColumnCompare());
            StiCompareEngine.compares.Add(new StiReportDifferentBusinessObjectCompare());
            StiCompareEngine.compares.Add(new StiBusinessObjectDifferentColumnCompare());

            // Type Components.
            StiCompareEngine.compares.Add(new StiComponentPropertiesCompare());

            // Type Variable.
            StiCompareEngine.compares.Add(new StiVariablePropertiesCompare());

            // Type DataSource.
            StiCompareEngine.compares.Add(new StiDataSourcePropertiesCompare());

            // Type BusinessObject.
            StiCompareEngine.compares.Add(new StiBusinessObjectPropertiesCompare());

            // Type DataRelation.
            StiCompareEngine.compares.Add(new StiDataRelationPropertiesCompare());

            // Type Style.
            StiCompareEngine.compares.Add(new StiReportDifferentStyleCompare());
            StiCompareEngine.compares.Add(new StiStylePropertiesCompare());
        }

        /// <summary>
        /// Returns differences in a fixed stage order: report, components, business objects,
        /// databases, data sources, relations, variables, styles. In the Hashtable-based stages the
        /// order follows Hashtable enumeration, not report order; styles follow report1's style
        /// order. Rules whose Enabled is false are skipped.
        /// </summary>
        public List<StiCompare> CompareReport(StiReport report1, StiReport report2)
        {
            // Create new List.
            List<StiCompare> results = new List<StiCompare>();
            
            // Create List comparers on objects.
            List<StiCompare> comparesReport = new List<StiCompare>();
            List<StiCompare> comparesPage = new List<StiCompare>();
            List<StiCompare> comparesComponent = new List<StiCompare>();
            List<StiCompare> comparesDatabase = new List<StiCompare>();
            List<StiCompare> comparesBusinessObject = new List<StiCompare>();
            List<StiCompare> comparesDataSource = new List<StiCompare>();
            List<StiCompare> comparesDataRelation = new List<StiCompare>();
            List<StiCompare> comparesDataColumn = new List<StiCompare>();
            List<StiCompare> comparesVariable = new List<StiCompare>();
            List<StiCompare> comparesStyle = new List<StiCompare>();
            
            // Fill List comparers on objects.
            foreach (StiCompare compare in Compares)
            {
                // Enabled reads the settings store on each access, so a change made between calls
                // takes effect on the next comparison.
                if (compare.Enabled)
                {
                    // Each rule goes into exactly one bucket by its ObjectType; a value with no
                    // case here is dropped.
                    switch (compare.ObjectType)
                    {
                        case  StiCompareObjectType.Report:
                        {
                            comparesReport.Add(compare);
                            break;
                        }
                        case  StiCompareObjectType.Page:
                        {
                            comparesPage.Add(compare);
                            break;
                        }
                        case StiCompareObjectType.Component:
                        {
                            comparesComponent.Add(compare);
                            break;
                        }
                        case StiCompareObjectType.Database:
                        {
                            comparesDatabase.Add(compare);
                            break;
                        }
                        case StiCompareObjectType.BusinessObject:
                        {
                            comparesBusinessObject.Add(compare);
                            break;
                        }
                        case StiCompareObjectType.DataSource:
                        {
                            comparesDataSource.Add(compare);
                            break;
                        }
                        case StiCompareObjectType.DataRelation:
                        {
                            comparesDataRelation.Add(compare);
                            break;
                        }
                        case StiCompareObjectType.DataColumn:
                        {
                            comparesDataColumn.Add(compare);
                            break;
                        }
                        case StiCompareObjectType.Variable:
                        {
                            comparesVariable.Add(compare);
                            break;
                        }
                        case StiCompareObjectType.Style:
                        {
                            comparesStyle.Add(compare);
                            break;
                        }
                    }
                }
            }

            // Compare Report.
            CompareObject(report1, report1, report2, report2, results, comparesReport);

            #region Compare Components.
            // Keyed by report1's component instance, with its report2 counterpart as the value.
            Hashtable components = MatchComponents(report1, report2);
            foreach (StiComponent component in components.Keys)
            {
                CompareObject(report1, component, report2, components[component], results, comparesComponent);
            }
            #endregion

            #region Compare Business object.
            // Business objects are paired by top-level name or nested path; see
            // MatchBusinessObject.
            Hashtable businessObject = MatchBusinessObject(report1, report2);
            foreach (StiBusinessObject obj in businessObject.Keys)
            {
                CompareObject(report1, obj, report2, businessObject[obj], results, comparesBusinessObject);
            }
            #endregion

            #region Compare DataBase.
            Hashtable databases = MatchDatabases(report1, report2);
            foreach (PriviVel database in databases.Keys)
            {
                CompareObject(report1, database, report2, databases[database], results, comparesDatabase);
            }
            #endregion

            #region Compare DataSource.
            Hashtable dataSources = MatchDataSources(report1, report2);
            foreach (StiDataSource dataSource in dataSources.Keys)
            {
                CompareObject(report1, dataSource, report2, dataSources[dataSource], results, comparesDataSource);
            }
            #endregion

            #region Compare DataRelation.
            Hashtable relations = MatchDataRelations(report1, report2);
            foreach (StiDataRelation relation in relations.Keys)
            {
                CompareObject(report1, relation, report2, relations[relation], results, comparesDataRelation);
            }
            #endregion

            #region Compare Variables.
            Hashtable variables = MatchVariables(report1, report2);
            foreach (StiVariable variable in variables.Keys)
            {
                CompareObject(report1, variable, report2, variables[variable], results, comparesVariable);
            }
            #endregion

            #region Compare Styles.
            // Styles use a list of pairs instead of a Hashtable, so their results come in
            // report1's style order.
            List<Styles> styles = MatchStyles(report1, report2);
            foreach (Styles style in styles)
            {
                CompareObject(report1, style.Style1, report2, style.Style2, results, comparesStyle);
            }
            #endregion
            
            return results;
        }

        /// <summary>
        /// Runs each rule in comparesObject on one pair and appends what it returns. A single
        /// StiCompare is added as is, a List&lt;StiCompare&gt; is added item by item, and null or
        /// any other object adds nothing. In the report stage, the reports themselves are passed as
        /// the two objects.
        /// </summary>
        private static void CompareObject(StiReport report1, 
            object object1, 
            StiReport report2,
            object object2,
            List<StiCompare> results, 
            List<StiCompare> comparesObject)
        {
            foreach (StiCompare compare in comparesObject)
            {
                // A rule may store the pair on the registry instance itself, as
                // StiReportPropertiesCompare does. The differences are therefore taken only from
                // the returned value.
                object res = compare.ProcessCompare(report1, object1, report2, object2);
                if (res != null)
                {
                    StiCompare resCompare = res as StiCompare;
                    if (resCompare != null)
                    {
                        results.Add(resCompare);
                    }
                    // Both casts are tried, but an object can satisfy at most one of them, since a
                    // StiCompare subclass cannot also be a List<StiCompare>.
                    List<StiCompare> resListCompare = res as List<StiCompare>;
                    if (resListCompare != null)
                    {
                        foreach (StiCompare result in resListCompare)
                        {
                            results.Add(result);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pairs one report1 style with its matching report2 style for the style stage.
        /// </summary>
        private class Styles
        {
            #region Fields
            private StiBaseStyle style1;
            private StiBaseStyle style2;
            #endregion

            #region	Properties
            public StiBaseStyle Style1
            {
                get
                {
                    return style1;
                }
                set
                {
                    style1 = value;
                }
            }
            public StiBaseStyle Style2
            {
                get
                {
                    return style2;
                }
                set
                {
                    style2 = value;
                }
            }
            #endregion
        }

        /// <summary>
        /// Pairs styles whose Name and runtime type both match, taking the first hit in report2. A
        /// report1 style with no such partner is left out. Two same-named, same-typed report1
        /// styles would both pair with the same report2 style, which a list allows.
        /// </summary>
        private static List<StiCompareEngine.Styles> MatchStyles(StiReport report1, StiReport report2)
        {
            List<StiCompareEngine.Styles> matchStyles = new List<StiCompareEngine.Styles>();
            foreach (StiBaseStyle style1 in report1.Styles)
            {
                foreach (StiBaseStyle style2 in report2.Styles)
                {
                    if (style1.Name == style2.Name && style1.GetType() == style2.GetType())
                    {
                        StiCompareEngine.Styles styles = new StiCompareEngine.Styles()
                        {
                            Style1 = style1,
                            Style2 = style2,
                        };
                        matchStyles.Add(styles);
                        break;
                    }
                }
            }
            return matchStyles;
        }
        
        /// <summary>
        /// Pairs components from each report's GetComponents by Name and exact runtime type, and
        /// the first hit in report2 wins. report2.GetComponents is called again for every report1
        /// component.
        /// </summary>
        private static Hashtable MatchComponents(StiReport report1, StiReport report2)
        {
            Hashtable components = new Hashtable();
            foreach (StiComponent component1 in report1.GetComponents())
            {
                foreach (StiComponent component2 in report2.GetComponents())
                {
                    // A name match alone is not enough: a same-named component of another class is
                    // passed over and the search goes on.
                    if (component1.Name == component2.Name && component1.GetType() == component2.GetType())
                    {
                        components.Add(component1, component2);
                        break;
                    }
                }
            }
            return components;
        }

        /// <summary>
        /// Pairs variables by Name and Type. A report1 variable with an empty name is never paired.
        /// </summary>
        private static Hashtable MatchVariables(StiReport report1, StiReport report2)
        {
            Hashtable variables = new Hashtable();
            foreach (StiVariable variable1 in report1.Dictionary.Variables)
            {
                if (variable1.Name.Length > 0)
                {
                    foreach (StiVariable variable2 in report2.Dictionary.Variables)
                    {
                        // Type must match too, so a same-named variable whose type changed is not
                        // paired and gets no property comparison.
                        if ((variable1.Name == variable2.Name) && (variable1.Type == variable2.Type) && (variable1.Name != "") && (variable2.Name	!= ""))
                        {
                            variables.Add(variable1, variable2);
                            break;
                        }
                    }
                }
            }
            return variables;
        }

        /// <summary>
        /// Pairs the items of each report's Dictionary.Databases by Name only, and the first
        /// same-named item in report2 wins.
        /// </summary>
        private static Hashtable MatchDatabases(StiReport report1, StiReport report2)
        {
            Hashtable databases = new Hashtable();
            foreach (PriviVel database1 in report1.Dictionary.Databases)
            {
                foreach (PriviVel database2 in report2.Dictionary.Databases)
                {
                    if (database1.Name == database2.Name)
                    {
                        databases.Add(database1, database2);
                        break;
                    }
                }
            }
            return databases;
        }

        /// <summary>
        /// Relations must agree on both Name and NameInSource to be paired; a relation that differs
        /// in either gets no property comparison.
        /// </summary>
        private static Hashtable MatchDataRelations(StiReport report1, StiReport report2)
        {
            Hashtable dataRelations = new Hashtable();
            foreach (StiDataRelation dataRelation1 in report1.Dictionary.Relations)
            {
                foreach (StiDataRelation dataRelation2 in report2.Dictionary.Relations)
                {
                    if (dataRelation1.Name == dataRelation2.Name && dataRelation1.NameInSource == dataRelation2.NameInSource)
                    {
                        dataRelations.Add(dataRelation1, dataRelation2);
                        break;
                    }
                }
            }
            return dataRelations;
        }

        /// <summary>
        /// Data sources are paired by Name alone, whatever their concrete type.
        /// </summary>
        private static Hashtable MatchDataSources(StiReport report1, StiReport report2)
        {
            Hashtable dataSources = new Hashtable();
            foreach (StiDataSource dataSource1 in report1.Dictionary.DataSources)
            {
                foreach (StiDataSource dataSource2 in report2.Dictionary.DataSources)
                {
                    if (dataSource1.Name == dataSource2.Name)
                    {
                        dataSources.Add(dataSource1, dataSource2);
                        break;
                    }
                }
            }
            return dataSources;
        }

        /// <summary>
        /// Flattens each report's business object tree into a name-keyed table, then pairs the
        /// entries whose keys appear in both tables. Keys are top-level names plus dotted paths for
        /// nested leaves, so a leaf is paired only with one at the same path.
        /// </summary>
        private static Hashtable MatchBusinessObject(StiReport report1, StiReport report2)
        {
            Hashtable hashControls = new Hashtable();

            //get nested business objects for report1
            Hashtable hashBusinessObject1 = new Hashtable();
            hashBusinessObject1 = GetHashTableBusinessObjects(report1.Dictionary.BusinessObjects);

            //get nested business objects for report2	
            Hashtable hashBusinessObject2 = new Hashtable();
            hashBusinessObject2 = GetHashTableBusinessObjects(report2.Dictionary.BusinessObjects);

            foreach (string nameBusinessObj in hashBusinessObject1.Keys)
            {
                if (hashBusinessObject2.ContainsKey(nameBusinessObj))
                {
                    // Keyed by report1's business object and valued by report2's, which is the
                    // shape CompareReport iterates.
                    hashControls.Add(hashBusinessObject1[nameBusinessObj], hashBusinessObject2[nameBusinessObj]);
                }
            }
            return hashControls;
        }
        
        /// <summary>
        /// Builds the key table for a top-level collection. Each top-level business object is
        /// stored under its Name, and for one with children the overload below adds every leaf
        /// descendant under a dotted path. Hashtable.Add throws ArgumentException if two entries
        /// produce the same key, for example two top-level objects with one name.
        /// </summary>
        private static Hashtable GetHashTableBusinessObjects(StiBusinessObjectsCollection collectionBusinessObjects)
        {
            Hashtable hashNameBusinessObject = new Hashtable();
            foreach (StiBusinessObject businessObj in collectionBusinessObjects)
            {
                if (businessObj.BusinessObjects.Count > 0)
                {
                    hashNameBusinessObject.Add(businessObj.Name, businessObj);
                    // Passes the same table so nested leaves are added into it; the overload's
                    // return value is not needed here.
                    GetHashTableBusinessObjects(businessObj.BusinessObjects, hashNameBusinessObject);
                }
                else hashNameBusinessObject.Add(businessObj.Name, businessObj);
            }
            return hashNameBusinessObject;
        }
        
        /// <summary>
        /// Get all business objects and keep path.
        /// </summary>
        private static Hashtable GetHashTableBusinessObjects(StiBusinessObjectsCollection collectionBusinessObjects, Hashtable BusinessObjects)
        {
            // Only leaves are stored. Intermediate objects with children are descended into but
            // not added themselves.
            foreach (StiBusinessObject businessObj in collectionBusinessObjects)
            {
                if (businessObj.BusinessObjects.Count > 0)
                {
                    GetHashTableBusinessObjects(businessObj.BusinessObjects, BusinessObjects);
                }
                else
                {
                    // The prefix is built by walking up ParentBusinessObject and appending each
                    // ancestor's name and a dot, nearest ancestor first. For a leaf C under B
                    // under a top-level A with no parent, the key is "B.A.C".
                    string keyHash = "";
                    StiBusinessObject parentBusinessObj = businessObj.ParentBusinessObject;
                    while (parentBusinessObj != null)
                    {
                        keyHash += parentBusinessObj.Name + ".";
                        parentBusinessObj = parentBusinessObj.ParentBusinessObject;
                    }

                    BusinessObjects.Add(keyHash + businessObj.Name, businessObj);
                }
            }
            return BusinessObjects;
        }
        #endregion
    }
    #endregion
}
