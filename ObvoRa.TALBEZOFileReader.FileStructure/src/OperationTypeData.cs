/*
 * One-byte elementary value naming a load or unload operation. Parse copies the byte at the given
 * offset. Operation maps 1, 2 and 3 to their kinds and anything else to NotSet. ToString gives
 * Polish labels, with RFU for other values.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;

namespace ObvoRa.TALBEZOFileReader.FileStructure {
  public class OperationTypeData : IElementaryData {
    public enum OperationType {
      NotSet = 0,
      Load = 1,
      Unload = 2,
      LoadAndUnload = 3
    }

    private byte _intData;

    public OperationTypeData() {
    }

    private OperationTypeData(byte intData) {
      _intData = intData;
    }

    public OperationType Operation {
      get {
        if (_intData == 0x01) {
          return OperationType.Load;
        }
        if (_intData == 0x02) {
          return OperationType.Unload;
        }
        if (_intData == 0x03) {
          return OperationType.LoadAndUnload;
        }
        // 0x00 and 0x04 to 0xFF all land here; for example 0x07 gives NotSet.
        return OperationType.NotSet;
      }
    }

    public int DataStructureSize => 1;

    public int Parse(ref byte[] data, int startPosition) {
      // startPosition must index inside data; exactly one byte is read and reported as consumed.
      _intData = data[startPosition];
      return DataStructureSize;
    }

    public override string ToString() {
      if (Operation == OperationType.Load) {
        return "operacja załadunku";
      }

      if (Operation == OperationType.Unload) {
        return "operacja rozładunku";
      }

      if (Operation == OperationType.LoadAndUnload) {
        return "operacja równoczesnego załadunku i rozładunku";
      }

      return "RFU";
    }

    /// <summary>
    /// Returns the raw byte, so values above 3 survive here even though Operation reports them as
    /// NotSet.
    /// </summary>
    public static implicit operator int(OperationTypeData value) {
      return value._intData;
    }

    /// <summary>
    /// The byte cast keeps only the low eight bits, so 258 becomes 0x02, which is Unload.
    /// </summary>
    public static implicit operator OperationTypeData(int value) {
      return new OperationTypeData((byte) value);
    }
  }
}
