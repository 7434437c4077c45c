/*
 * A reference-counted resource with a readiness check, its main object, all of its assets, and
 * methods to read, add to and lower the count.
 */
using UnityEngine;

namespace Briletro
{
	public interface IResource
	{
		bool IsReady();

		Object GetResource();

		Object[] GetAllAsset();

		int GetRefCount();

		int AddRef();

		int DecRef();
	}
}
