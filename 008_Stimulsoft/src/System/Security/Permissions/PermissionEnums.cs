/*
 * Permission state and reflection flag values; AllFlags is 7, the sum 1 + 2 + 4.
 */
namespace Stimulsoft.System.Security.Permissions {

	public enum PermissionState {
		Unrestricted = 1,
        None = 0
	}

	public enum ReflectionPermissionFlag {
		NoFlags = 0,
		TypeInformation = 1,
		MemberAccess = 2,
		ReflectionEmit = 4,
		RestrictedMemberAccess = 8,
		AllFlags = 7,
	}

}
