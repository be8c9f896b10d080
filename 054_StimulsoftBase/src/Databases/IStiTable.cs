/*
 * Gives a table's name, its element type and an optional database kind.
 */
using System;

namespace Stimulsoft.Base.Databases;

public interface IStiTable
{
    string Name { get; }

    Type ElementType { get; }

    PriviVelType? DatabaseType { get; }
}
