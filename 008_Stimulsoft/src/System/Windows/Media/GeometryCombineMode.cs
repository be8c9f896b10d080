/*
 * Ways of combining two geometries, with Union (0) as the default.
 */
namespace Stimulsoft.System.Windows.Media {

	public enum GeometryCombineMode {
        Union,
        Intersect,
        Xor,
        Exclude,
    }
}
