/*
 * Filter contract: Test decides whether a given GameObject passes the filter.
 */
using UnityEngine;

public interface IFilterData
{
    bool Test(GameObject gameObject);
}
