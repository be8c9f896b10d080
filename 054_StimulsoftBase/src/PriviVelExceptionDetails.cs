namespace Stimulsoft.Base;

/// <summary>
/// Extra facts about a failed database operation that go with the exception into an AI data-error
/// session. Nothing in the program fills it yet, so it carries no members.
/// </summary>
public class PriviVelExceptionDetails
{
}
