namespace Stimulsoft.Base.Markdown
{
    /// <summary>
    /// Developer entry point for markdown rendering. When the
    /// Stimulsoft.Markdown assembly is available to the process,
    /// IsAvailable will be true and the methods delegate to it via
    /// reflection. When it is not available, IsAvailable is false and
    /// the methods return sentinel values (0 height, null image, empty
    /// page list) so remaining callers degrade gracefully.
    /// </summary>
    public static class StiMarkdownExecutor
    {
        private const string MarkdownAssemblyName = "Stimulsoft.Markdown";

        private static readonly object sync = new object();
        private static IStiMarkdownService cached;
        private static bool resolved;

        /// <summary>
        /// The active markdown service, or null if none is available.
        /// Resolved lazily the first time any method is called. Thread-safe.
        /// </summary>
        public static IStiMarkdownService Service
        {
            get
            {
                // Once resolved, the lock is skipped. A null result is cached as well, so a
                // missing assembly is probed only once until Reset is called.
                if (resolved) return cached;
                lock (sync)
                {
                    if (resolved) return cached;
                    cached = TryResolve();
                    // This is set only after TryResolve returns, so if it throws, the next access
                    // probes again.
                    resolved = true;
                    return cached;
                }
            }
        }

        public static bool IsAvailable => Service != null;

        /// <summary>
        /// Clears the cached service so the next access re-probes for the
        /// markdown assembly.
        /// </summary>
        public static void Reset()
        {
            lock (sync)
            {
                cached = null;
                resolved = false;
            }
        }

        /// <summary>
        /// Measures the pixel height required to lay out the supplied
        /// markdown source constrained to <paramref name="width"/> at the
        /// given <paramref name="dpi"/>. Returns 0 if the markdown
        /// service is not available.
        /// </summary>
        public static float MeasureHeight(string markdown, float width, float dpi)
        {
            return Service?.MeasureHeight(markdown, width, dpi) ?? 0f;
        }

        /// <summary>
        /// Renders markdown source into a single continuous bitmap at the
        /// given width and <paramref name="dpi"/>. Returns null if the
        /// markdown service is not available.
        /// </summary>
        public static System.Drawing.Image RenderToImage(string markdown, float width, float dpi)
        {
            return Service?.RenderToImage(markdown, width, dpi);
        }

        /// <summary>
        /// Renders markdown source as a vertical stack of page images of
        /// <paramref name="pageWidth"/> x <paramref name="pageHeight"/> at
        /// the given <paramref name="dpi"/>. Returns an empty list if the
        /// markdown service is not available.
        /// </summary>
        public static System.Collections.Generic.IList<System.Drawing.Image> RenderToPages(
            string markdown, float pageWidth, float pageHeight, float dpi)
        {
            // An empty array serves as a fixed-size IList, so calls to Add on it throw
            // NotSupportedException.
            return Service?.RenderToPages(markdown, pageWidth, pageHeight, dpi)
                ?? System.Array.Empty<System.Drawing.Image>();
        }

        private static IStiMarkdownService TryResolve()
        {
            // 1. If already loaded, use it.
            foreach (var asm in System.AppDomain.CurrentDomain.GetAssemblies())
            {
                var name = asm.GetName().Name;
                // This matches on the simple name only, ignoring case, version and public key.
                if (string.Equals(name, MarkdownAssemblyName, System.StringComparison.OrdinalIgnoreCase))
                {
                    var service = TryInstantiateFrom(asm);
                    // If a loaded copy yields no service, the search continues with Assembly.Load.
                    if (service != null) return service;
                }
            }

            // 2. Attempt to load the assembly by name. The runtime
            //    resolves it from the app's probing path.
            try
            {
                // Only missing, unloadable or wrong-format files are swallowed. Any other
                // exception propagates out of Service.
                var asm = System.Reflection.Assembly.Load(new System.Reflection.AssemblyName(MarkdownAssemblyName));
                return TryInstantiateFrom(asm);
            }
            catch (System.IO.FileNotFoundException) { }
            catch (System.IO.FileLoadException) { }
            catch (System.BadImageFormatException) { }

            return null;
        }

        private static IStiMarkdownService TryInstantiateFrom(System.Reflection.Assembly asm)
        {
            var probe = typeof(IStiMarkdownService);
            System.Type[] types;
            // Types holds the types that did load, with nulls for the failures, so a partly broken
            // assembly can still supply a service.
            try { types = asm.GetTypes(); }
            catch (System.Reflection.ReflectionTypeLoadException ex) { types = ex.Types; }

            foreach (var t in types)
            {
                if (t == null) continue;
                if (t.IsAbstract || t.IsInterface) continue;
                if (!probe.IsAssignableFrom(t)) continue;
                // The first type that constructs wins. Types whose constructor is missing or
                // throws are skipped.
                try { return (IStiMarkdownService)System.Activator.CreateInstance(t); }
                catch { /* continue searching */ }
            }
            return null;
        }
    }
}
