// Stand-in for Anti-Cheat Toolkit's ObscuredFloat: a float whose bits are kept in memory XOR-masked
// with a random key of its own, and otherwise behaves as the float it holds.
using System;
using System.Globalization;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredFloat
    {
        readonly int key;
        readonly int masked;

        ObscuredFloat(float value)
        {
            key = Random.Shared.Next();
            masked = BitConverter.SingleToInt32Bits(value) ^ key;
        }

        float Value { get { return BitConverter.Int32BitsToSingle(masked ^ key); } }

        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
        public static implicit operator float(ObscuredFloat value) { return value.Value; }

        public static ObscuredFloat operator ++(ObscuredFloat value) { return new ObscuredFloat(value.Value + 1); }
        public static ObscuredFloat operator --(ObscuredFloat value) { return new ObscuredFloat(value.Value - 1); }

        public override string ToString() { return Value.ToString(CultureInfo.InvariantCulture); }
    }
}
