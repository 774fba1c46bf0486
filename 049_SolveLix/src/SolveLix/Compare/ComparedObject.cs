/*
 * Holds one source/target pairing from a comparison, together with its property results and child
 * pairings, and derives an overall status from them. Status is recomputed on every read. A missing
 * target gives Added and a missing source gives Deleted. Otherwise, differing properties or any
 * non-equal child make the pairing Different. PropertiesStatus, Properties and IsIgnored are
 * assigned from outside, so Status is only meaningful once they have been filled in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.Compare.Contracts;

namespace SolveLix.Compare;

public class ComparedObject<T, TPair>(T source, T target) : IComparedObject<T, TPair>
    where T : class where TPair : IComparedObject<T, TPair>
{
    private List<TPair> _children;

    public CompareStatus Status
    {
        get
        {
            var res = CompareStatus.Equal;

            if (Target == null)
            {
                res = CompareStatus.Added;
            }
            else if (Source == null)
            {
                res = CompareStatus.Deleted;
            }
            else if (PropertiesStatus == CompareStatus.Different)
            {
                res = CompareStatus.Different;
            }
            else if (HasChildren)
            {
                // Child Status is evaluated the same way, so one changed descendant at any depth
                // marks this pairing Different.
                if (Children.Any(c => c.Status != CompareStatus.Equal))
                {
                    res = CompareStatus.Different;
                }
            }

            // Ignored replaces only a non-equal result, so an ignored pairing that matches still
            // reports Equal.
            return res != CompareStatus.Equal && IsIgnored
                ? CompareStatus.Ignored
                : res;
        }
    }

    public bool IsIgnored { get; set; }
    public CompareStatus PropertiesStatus { get; set; }
    public IReadOnlyCollection<IComparedProperty> Properties { get; internal set; }
    public T Source { get; set; } = source;
    public T Target { get; set; } = target;
    /// <summary>
    /// Returns whichever side exists, preferring Source when both are present.
    /// </summary>
    public T SyncObj => Source ?? Target;

    /// <summary>
    /// Reads the backing field rather than Children so that checking does not create an empty list.
    /// </summary>
    public bool HasChildren => _children is { Count: > 0 };
    public List<TPair> Children => _children ??= [];

    IReadOnlyCollection<TPair> IComparedObject<T, TPair>.Children => Children;
    IReadOnlyCollection<IComparedObject> IComparedObject.Children => (IReadOnlyCollection<IComparedObject>)Children;
    object IComparedObject.Source => Source;
    object IComparedObject.Target => Target;

    public override string ToString()
    {
        var s = Status;
        // Ignored is reported with both sides, since either side may be null.
        return s switch
        {
            CompareStatus.Equal or CompareStatus.Different or CompareStatus.Ignored =>
                $"{s}, Source: {Source}, Target: {Target}, Properties status:{PropertiesStatus}",
            CompareStatus.Added => $"{s}, Source: {Source}",
            CompareStatus.Deleted => $"{s}, Target: {Target}",
            _ => throw new ArgumentOutOfRangeException()
        };
    }
}
