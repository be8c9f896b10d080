/*
 * Finds how far a visual's origin lies from the nearest whole device pixel, so callers can snap it
 * onto the pixel grid. GetPixelOffset maps the origin up to the root visual, applies the root's
 * own transform, converts to device pixels, rounds, and then undoes each step in reverse order.
 * The private helpers build a visual's transform from its render transform and offset, and apply
 * it forward or inverted.
 */
using System;
using System.Security;
using System.Windows;
using System.Windows.Media;

namespace Stimulsoft.Report.Wpf
{
    public sealed class StiPixelOffsetHelper
    {
        /// <summary>
        /// Returns (0,0) when the visual is not connected to a presentation source. At 96 DPI with
        /// no transforms, an origin at x = 10.4 rounds to device pixel 10, so the result is x =
        /// -0.4 in the visual's own coordinates.
        /// </summary>
        public static Point GetPixelOffset(Visual visual)
        {
            Point pixelOffset;
            pixelOffset = new Point();
            PresentationSource source = PresentationSource.FromVisual(visual);
            if (source != null)
            {
                Visual rootVisual = source.RootVisual;
                pixelOffset = visual.TransformToAncestor(rootVisual).Transform(pixelOffset);
                pixelOffset = ApplyVisualTransform(pixelOffset, rootVisual, false);
                Matrix matrix = source.CompositionTarget.TransformToDevice;
                pixelOffset = matrix.Transform(pixelOffset);
                // Rounding happens in device space, so at 144 DPI a unit is 1.5 pixels and the
                // snap still lands on a physical pixel.
                pixelOffset.X = Math.Round(pixelOffset.X);
                pixelOffset.Y = Math.Round(pixelOffset.Y);
                pixelOffset = source.CompositionTarget.TransformFromDevice.Transform(pixelOffset);
                pixelOffset = ApplyVisualTransform(pixelOffset, rootVisual, true);
                pixelOffset = rootVisual.TransformToDescendant(visual).Transform(pixelOffset);
            }
            return pixelOffset;
        }

        /// <summary>
        /// With throwOnError false, a transform that cannot be inverted gives (0,0) and success =
        /// false. With true, Invert itself throws in that case. A null visual leaves the point
        /// unchanged.
        /// </summary>
        private static Point TryApplyVisualTransform(Point point, Visual v, bool inverse, bool throwOnError, out bool success)
        {
            success = true;
            if (v != null)
            {
                Matrix visualTransform = GetVisualTransform(v);
                if (inverse)
                {
                    if (!throwOnError && !visualTransform.HasInverse)
                    {
                        success = false;
                        return new Point(0.0, 0.0);
                    }
                    visualTransform.Invert();
                }
                point = visualTransform.Transform(point);
            }
            return point;
        }

        /// <summary>
        /// Always calls with throwOnError true, so a singular root transform surfaces as an
        /// exception.
        /// </summary>
        private static Point ApplyVisualTransform(Point point, Visual v, bool inverse)
        {
            bool success = true;
            return TryApplyVisualTransform(point, v, inverse, true, out success);
        }

        /// <summary>
        /// The visual's transform is applied first and its offset afterwards as a translation; a
        /// null visual gives identity.
        /// </summary>
        private static Matrix GetVisualTransform(Visual v)
        {
            if (v != null)
            {
                Matrix identity = Matrix.Identity;
                Transform transform = VisualTreeHelper.GetTransform(v);
                if (transform != null)
                {
                    Matrix matrix = transform.Value;
                    identity = Matrix.Multiply(identity, matrix);
                }
                Vector offset = VisualTreeHelper.GetOffset(v);
                identity.Translate(offset.X, offset.Y);
                return identity;
            }
            return Matrix.Identity;
        }
    }
}
