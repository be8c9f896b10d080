namespace Stimulsoft.Base.DraleBex;

public enum StiAIButtonActionId
{
    /// <summary>
    /// None is zero, the value of an unset action; reordering renumbers every member after it.
    /// </summary>
    None,
    FixConnectionString,
    ShowExamplesConnectionString,
    FixTextAndExpression,
    FixIntTextAndExpression,
    FixExpression,
    FixCalcColumnExpression,
    CheckQuery,
    ExplainQuery,
    OptimizeQuery,
    GenerateNewQuery,
    CheckEventScript,
    CheckDataException,
    ConvertToBlockly,
    ConvertBlocklyToEventScript,
    CheckTextFormat,
    UserFunctionCheckScript,
    SelectData,

    /// <summary>
    /// The names the designer's AI wrappers give to the check actions of their sessions.
    /// </summary>
    Action_CheckExpression = FixTextAndExpression,
    Action_CheckRecycleExpression = FixCalcColumnExpression,
    Action_CheckTextFormat = CheckTextFormat,
    Action_CheckUserFunction = UserFunctionCheckScript
}
