/*
 * Describes a geometry-bearing element that holds other elements, reports its content-area width
 * and height, and can be enumerated or checked for membership.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Stimulsoft.Form
{
    public interface IStiRectangleContainer : IStiElement, IStiHaveGeometry, IEnumerable<IStiElement>
    {
        #region Methods

        IEnumerable<IStiElement> Elements { get; }

        Decimal ContentAreaWidth { get; }

        Decimal ContentAreaHeight { get; }

        Boolean Contains(IStiElement element);

        #endregion Methods
    }
}
