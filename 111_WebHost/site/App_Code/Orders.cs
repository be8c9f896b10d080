using System.Data;

/// <summary>
/// The data of the demo site's report: three orders.
/// </summary>
public static class Orders
{
    public static DataTable Table()
    {
        var orders = new DataTable("Orders");
        orders.Columns.Add("Name", typeof(string));
        orders.Columns.Add("Amount", typeof(decimal));
        orders.Rows.Add("Smith", 10m);
        orders.Rows.Add("Jones", 20m);
        orders.Rows.Add("Brown", 30m);
        return orders;
    }
}
