/*
 * Makes deep copies of BaseData objects by writing them to a memory stream and reading them back,
 * either in binary form or as XML of the static type T. Neither method throws. On failure each
 * returns default(T) and leaves the exception message in a shared static field read through
 * LastError, so callers should check the result for null and then read LastError.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using System.IO;


namespace BraveRex.Data {

	public static class DeepCloner {

		//============================================================================================================	

		private static readonly string mConvErrorMessage = "Ошибка конвертации данных в поток.";
		private static readonly string mMemoryErrorMessage = "Ошибка при десериализации объекта.";
		private static readonly string mXMLMessage = "Ошибка при сериализации объекта.";
		static private string mMessage = string.Empty;

		/// <summary>
		/// Свойство содержит последнюю ошибку
		/// </summary>
		public static string LastError => mMessage;

		//***********************************************************************************************************

		/// <summary>
		/// Метод основан на бинарной сериализации (все поля и props содержащие эти поля обязаны иметь атрибут [Serializable])
		/// </summary>       
		static public T DeepClone<T>(T original) where T : BaseData {
			// Cleared first so LastError reflects only this call; a null input returns null with
			// no error recorded.
			mMessage = string.Empty;
			if (original == null) {
				mMessage = string.Empty;
				return default(T);
			}

			BinaryFormatter formatter = new BinaryFormatter();
			if (formatter == null) {
				mMessage = mConvErrorMessage;
				return default(T);
			}

			try {
				using (MemoryStream memoryStream = new MemoryStream()) {
					formatter.Serialize(memoryStream, original);
					// Writing leaves the position at the end of the stream, so it must be rewound
					// before deserializing.
					memoryStream.Seek(0, SeekOrigin.Begin);
					return (T)formatter.Deserialize(memoryStream);
				}
			} catch (System.Runtime.Serialization.SerializationException e) {
				mMessage = e.Message;
				return default(T);
			} catch (Exception e) {
				mMessage = e.Message;
				return default(T);
			}

		}

		/// <summary>
		/// Метод основан на XML сериализации через рефлексию - выполняется медленее чем DeepClone
		/// </summary>       
		static public T XMLClone<T>(T original) where T : BaseData {
			// Unlike DeepClone, a null input is reported here as an error, and LastError is not
			// cleared beforehand.
			if (original == null) {
				mMessage = mXMLMessage;
				return default(T);
			}

			// XmlSerializer carries only public read/write members, so state kept solely in
			// private fields is not copied.
			XmlSerializer formatter = new XmlSerializer(typeof(T));
			if (formatter == null) {
				mMessage = mMemoryErrorMessage;
				return default(T);
			}

			try {
				using (MemoryStream memoryStream = new MemoryStream()) {
					formatter.Serialize(memoryStream, original);
					memoryStream.Seek(0, SeekOrigin.Begin);
					return (T)formatter.Deserialize(memoryStream);
				}
			} catch (Exception e) {
				mMessage = e.Message;
				return default(T);
			}
		}

	}
}
