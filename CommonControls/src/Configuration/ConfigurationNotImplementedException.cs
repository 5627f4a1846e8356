/*
 * Declares an exception type that adds no members beyond those it inherits from Exception.
 */
using System;

namespace CommonControls.Configuration
{
	public class ConfigurationNotImplementedException : Exception
	{
	}
}
