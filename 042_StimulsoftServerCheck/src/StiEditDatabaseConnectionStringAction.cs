/*
 * Supplies the "Edit" action that the database access checks attach; it overrides no Invoke, so
 * invoking it runs only the base behaviour.
 */
namespace Stimulsoft.Server.Check
{
    public class StiEditDatabaseConnectionStringAction : StiServerCheckerAction
    {
        public override string Name
        {
            get
            {
                return "Edit";
            }
        }

        public override string Description
        {
            get
            {
                return "Edit settings of the current database connection.";
            }
        }
    }
}
