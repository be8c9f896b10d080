using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Data.Objects
{
    /// <summary>
    /// Базовый класс для команд, связанных с работой источников данных.
    /// </summary>
    public abstract class StiDataCommand : StiCommand
    {

    }
}
