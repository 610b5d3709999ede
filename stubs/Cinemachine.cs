// Stand-in for Cinemachine, not Cinemachine: the target group keeps its members; no renderer, so no camera moves.
using System.Collections.Generic;
using UnityEngine;

namespace Cinemachine;

public class CinemachineTargetGroup : MonoBehaviour
{
    public record struct Target(Transform target, float weight, float radius);

    public List<Target> m_Targets = new();

    public void AddMember(Transform t, float weight, float radius) => m_Targets.Add(new(t, weight, radius));

    public int FindMember(Transform t) => m_Targets.FindIndex(m => m.target == t);

    public void RemoveMember(Transform t) => m_Targets.RemoveAll(m => m.target == t);
}
