using System.Collections.Generic;

namespace Stimulsoft.Report.Markdown.Rendering;

/// <summary>
/// The laid-out blocks of a document together with its total height, the lowest block bottom.
/// </summary>
public sealed class StiDocumentResult
{
    public StiDocumentResult(List<StiDrawBlock> blocks)
    {
        Blocks = blocks;
        foreach (var block in blocks)
        {
            if (block.Bounds.Bottom > TotalHeight)
                TotalHeight = block.Bounds.Bottom;
        }
    }

    public List<StiDrawBlock> Blocks { get; }

    public float TotalHeight { get; }
}
