// Stand-in for Anti-Cheat Toolkit's ObscuredInt: an int that is kept in memory XOR-masked
// with a random key of its own, and otherwise behaves as the int it holds.
using System;
using System.Globalization;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        readonly int key;
        readonly int masked;

        ObscuredInt(int value)
        {
            key = Random.Shared.Next();
            masked = value ^ key;
        }

        int Value { get { return masked ^ key; } }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.Value; }

        public static ObscuredInt operator ++(ObscuredInt value) { return new ObscuredInt(value.Value + 1); }
        public static ObscuredInt operator --(ObscuredInt value) { return new ObscuredInt(value.Value - 1); }

        public override string ToString() { return Value.ToString(CultureInfo.InvariantCulture); }
    }
}
