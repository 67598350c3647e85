// Assert's methods are kept only where UNDEFINED is defined at the call.
#define UNDEFINED
using Wellezo.Core.Util;
using Xunit;
using GameAssert = Wellezo.Core.Util.Assert;

public class AssertTests
{
	[Fact]
	public void FailureThrowsFormattedMessageOrGoesToCallback()
	{
		// Equal with a null actual value fails by throwing AssertionException, and the message
		// shows both values, with null written as the word null.
		var thrown = Xunit.Assert.Throws<AssertionException>(() => GameAssert.Equal(5, null));
		Xunit.Assert.Equal("Assertion Failed! 5 expected, but null actual.", thrown.Message);

		AssertionException caught = null;
		// While the callback is enabled, a failing check hands its exception to the callback
		// instead of throwing, and the format arguments fill the message, so x={0} with 5 gives
		// x=5.
		GameAssert.EnableAssertCallback(e => caught = e);
		GameAssert.True(false, "x={0}", 5);
		GameAssert.DisableAssertCallback();
		Xunit.Assert.Equal("Assertion Failed! x=5", caught.Message);
	}
}
