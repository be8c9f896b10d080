/*
 * Asynchronous callback that takes a name and returns a Task to await.
 */
using System.Threading.Tasks;

namespace ObtaFen {
    internal delegate Task DataViewAsync(string name);
}
