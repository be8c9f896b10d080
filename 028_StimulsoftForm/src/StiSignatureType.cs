/*
 * Signature kind, plain or digital. Numbering starts at 1, so the default 0 is undefined.
 */
namespace Stimulsoft.Form;

public enum StiSignatureType 
{
    Signature = 1,
    DigitalSignature = 2,
}
