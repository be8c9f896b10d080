/*
 * A typed view over SQLQualifiedNameList that reads and writes its elements as SQLObjectColumn by
 * casting to and from the base element type. It also finds a column that matches both by name and
 * by its datasource. Name comparisons always go through the syntax provider's
 * IsQualifiedNamesEqual.
 */
namespace Stimulsoft.Database
{
    #region SQLObjectColumnList类

	public class SQLObjectColumnList : SQLQualifiedNameList {

		public SQLObjectColumnList(BaseSyntaxProvider ASyntaxProvider) : base(ASyntaxProvider) {}

		public void Assign(SQLObjectColumnList Source) {
			base.Assign(Source);
		}

        public SQLObjectColumn this[int index] { 
            get {
                return GetItem(index); 
            }
            set {
                SetItem(index, value);
            }
        }

        private SQLObjectColumn GetItem(int AIndex) {
            // The cast goes through object because the base stores SQLQualifiedName. An element
            // that is not a SQLObjectColumn throws InvalidCastException.
            return (SQLObjectColumn)(object)base[AIndex];
        }

        private void SetItem(int AIndex, SQLObjectColumn Value) {
            base[AIndex] = (SQLQualifiedName)Value;
        }

        public int Add(SQLObjectColumn AObject) {
            return base.Add((SQLQualifiedName)AObject);
        }

        public new SQLObjectColumn Extract(SQLObjectColumn AItem) {
            return (SQLObjectColumn)(object)base.Extract(AItem);
        }

		public int Remove(SQLObjectColumn AObject) {
            return base.Remove(AObject);
        }

        public void Insert(int AIndex, SQLObjectColumn AObject) {
            base.Insert(AIndex, AObject);
        }

		/// <summary>
		/// Gives the object name for an object source or the function name for a function source.
		/// Any other kind of source gives null, and a null here makes the name-based datasource
		/// match fail.
		/// </summary>
		private SQLQualifiedName GetDatasourceName(SQLFromSource ADatasource) {
			if (ADatasource is SQLFromObject)
				return ((SQLFromObject)ADatasource).FromObj;
			if (ADatasource is SQLFromFunction)
				return ((SQLFromFunction)ADatasource).FromFunc.FunctionName;
			return null;
		}

        /// <summary>
        /// Returns the index of the first column with an equal qualified name whose datasource is
        /// either the very same reference or has an equal name; otherwise -1. For example, two "ID"
        /// columns from different SQLFromObject instances with equal FromObj names match on the
        /// second branch.
        /// </summary>
        public int FindByNameAndDatasource(SQLObjectColumn AObject) {
            int i;
            int r = -1;
            
            for (i = 0; i < Count; i++) {
	            SQLObjectColumn item = this[i];

				if (item.Datasource == AObject.Datasource && sp.IsQualifiedNamesEqual(item, AObject)) {
	                r = i;
	                break;
	            }
				else if (sp.IsQualifiedNamesEqual(item, AObject) && item.Datasource != null && AObject.Datasource != null) {
					SQLQualifiedName itemDatasourceName = GetDatasourceName(item.Datasource);
					SQLQualifiedName AObjectDatasourceName = GetDatasourceName(AObject.Datasource);
					if (itemDatasourceName != null && AObjectDatasourceName != null && 
						sp.IsQualifiedNamesEqual(itemDatasourceName, AObjectDatasourceName)) {
						r = i;
						break;
					}
				}
			}

            return r;
        }
    }

    #endregion

}
