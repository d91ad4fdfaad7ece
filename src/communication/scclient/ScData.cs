using System.Collections.Generic;

namespace dalbelix.communication.scclient {
	/// <summary>
	/// The plain payloads: an id, alone or with a list of ints, doubles, strings or bytes. The add
	/// and set methods return the payload, so it can be built in one expression.
	/// </summary>
	public class ScData {
		public int id;

		public ScData(int id) {
			this.id = id;
		}
	}

	public class ScDataIntArray : ScData {
		public List<int> param = new List<int>();

		public ScDataIntArray(int id) : base(id) {
		}

		public ScDataIntArray addParam(int value) {
			param.Add(value);
			return this;
		}
	}

	public class ScDataDoubleArray : ScData {
		public List<double> param = new List<double>();

		public ScDataDoubleArray(int id) : base(id) {
		}

		public ScDataDoubleArray addParam(double value) {
			param.Add(value);
			return this;
		}
	}

	public class ScDataStringArray : ScData {
		public List<string> param = new List<string>();

		public ScDataStringArray(int id) : base(id) {
		}

		public ScDataStringArray addParam(string value) {
			param.Add(value);
			return this;
		}

		/// <summary>
		/// Replaces the params with the given ones.
		/// </summary>
		public ScDataStringArray setParams(string[] values) {
			param = new List<string>(values);
			return this;
		}
	}

	public class ScDataByteArray : ScData {
		public byte[] param;

		public ScDataByteArray(int id) : base(id) {
		}

		public ScDataByteArray setBytes(byte[] bytes) {
			param = bytes;
			return this;
		}
	}
}
