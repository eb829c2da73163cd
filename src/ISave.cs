using System;

public interface ISave<T>
{
	//raised during Load with the result of the load
	event Action<LoadMessages> onLoadingDone;

	void Save (T savedItems);

	T Load ();
}
