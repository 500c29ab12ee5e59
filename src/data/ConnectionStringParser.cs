using System;
using System.Linq;

namespace com.galnotia.sw.client.proxy.standard.data
{
	/// <summary>
	/// Handles values from connectionStrings configuration section.
	/// </summary>
	public static class ConnectionStringParser
	{
		/// <summary>
		/// Returns the value of the requested key from the connection string.
		/// </summary>
		///
		/// <param name="ConnectionString"> Connection string to parse.</param>
		/// <param name="Key">              Key to query in the connection string.</param>
		///<returns> Value in the passed key, or an empty string if it cannot be found.</returns>
		public static string GetValue(string ConnectionString, string Key)
		{
			try
			{
				// Empty input, a missing key or a second match all end in the catch and give an
				// empty string.
				if (string.IsNullOrWhiteSpace(ConnectionString) || string.IsNullOrWhiteSpace(Key)) throw new ArgumentException("Connection string or key are empty.");

				var properties = ConnectionString.Split(';');
				// Matching is by prefix and case-sensitive, so key "Data" also matches
				// "Database=x".
				var matchingProperties = properties.Where(x => x.StartsWith(Key, StringComparison.InvariantCulture));

				if (matchingProperties == null || !matchingProperties.Any()) throw new ArgumentException(string.Format("Connection string doesn't contain a {0} property.", Key));
				else
				{
					// SingleOrDefault throws when two entries share the prefix, which also yields
					// an empty string.
					var correctProperty = properties
					   .SingleOrDefault(x => x.StartsWith(Key, StringComparison.InvariantCulture));
					// Splits at the first '=' only, so "Password=a=b" gives "a=b"; an entry
					// without '=' throws and gives an empty string.
					return correctProperty.Split(new[] { '=' }, 2)[1];
				}
			}
			catch (Exception ex)
			{
				return string.Empty;
			}
			finally
			{

			}
		}


	}
}
