/*
 * Keeps a stack of translate and rotate geoms together with running sums of their offsets and
 * angles, so a chart renderer can read the combined transform at any point. Callers push a geom
 * with PushTransform and undo it with PopTransform in reverse order. The sums always equal the
 * total of the geoms still on the list.
 */
using System;
using System.Collections.Generic;

using Stimulsoft.Base;
using Stimulsoft.Base.Context;

namespace Stimulsoft.Report.Viewer.Avalonia.Helpers
{
    internal class StiTransformChartHelper
    {
        #region Fields
        public readonly List<StiGeom> Transforms = new List<StiGeom>();

        public double TranslateX;

        public double TranslateY;

        public double RotateTransformAngle;
        #endregion

        #region Methods
        public void PushTransform(StiGeom geom)
        {
            Transforms.Add(geom);

            // Any geom whose type is not Translate is cast as a rotate geom, so only these two
            // kinds are expected here.
            if (geom.Type == StiGeomType.Translate)
            {
                var translateTransform = (StiPushTranslateTransformGeom)geom;
                TranslateX += translateTransform.X;
                TranslateY += translateTransform.Y;
            }
            else
            {
                var rotateTransform = (StiPushRotateTransformGeom)geom;
                RotateTransformAngle += rotateTransform.Angle;
            }
        }

        public void PopTransform()
        {
            // Undoes the most recent push by subtracting exactly what it added. For example,
            // pushing X=10 and then X=5 gives TranslateX 15, and one pop returns it to 10. On an
            // empty list the index is -1, so the lookup throws.
            int rectIndex = Transforms.Count - 1;
            var transformGeom = Transforms[rectIndex];

            if (transformGeom.Type == StiGeomType.Translate)
            {
                var translateTransform = (StiPushTranslateTransformGeom)transformGeom;
                TranslateX -= translateTransform.X;
                TranslateY -= translateTransform.Y;
            }
            else
            {
                var rotateTransform = (StiPushRotateTransformGeom)transformGeom;
                RotateTransformAngle -= rotateTransform.Angle;
            }

            Transforms.RemoveAt(rectIndex);
        }
        #endregion
    }
}
