// Stand-in: Devart's dotConnect for MySQL (namespace Devart.Data.MySql), a commercial provider that no
// registry serves. Three developer tables and the database check name it; its classes of those names are
// MySqlConnector's (NuGet), which the server's MySQL storage uses too.
global using MySqlConnection = MySqlConnector.MySqlConnection;
global using MySqlDataAdapter = MySqlConnector.MySqlDataAdapter;
global using MySqlException = MySqlConnector.MySqlException;

namespace Devart.Data.MySql
{
}
