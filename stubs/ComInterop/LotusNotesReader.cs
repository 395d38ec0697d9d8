// Stand-in for the COM interop of PrinoVexInternal.dll (the Lotus Notes reader), which needs
// Windows and Lotus Notes. It only lets the wizard's registerDll instantiate the class.
namespace PrinoVexInternalLib
{
    public interface LotusNotesReader
    {
    }

    public class LotusNotesReaderClass : LotusNotesReader
    {
    }
}
