// Plain stand-in for ML-Agents with no trainer connected: every agent runs as "Heuristic Only".
using System.Collections.Generic;
using UnityEngine;
using Unity.MLAgents.Actuators;
using Unity.MLAgents.Policies;
using Unity.MLAgents.Sensors;

namespace Unity.MLAgents
{
    public class Agent : MonoBehaviour
    {
        public int MaxStep;
        public int StepCount { get; private set; }
        public int CompletedEpisodes { get; private set; }
        float reward;
        bool episodeDue = true;
        VectorSensor sensor = new VectorSensor();

        public virtual void Initialize()
        {
        }

        public virtual void OnEpisodeBegin()
        {
        }

        public virtual void CollectObservations(VectorSensor sensor)
        {
        }

        public virtual void OnActionReceived(ActionBuffers actions)
        {
        }

        public virtual void Heuristic(in ActionBuffers actionsOut)
        {
        }

        public void AddReward(float increment)
        {
            reward += increment;
        }

        /// <summary>Replaces everything gathered this episode.</summary>
        public void SetReward(float value)
        {
            reward = value;
        }

        /// <summary>The episode's total; after the episode ends, its final total until the next begins.</summary>
        public float GetCumulativeReward() => reward;

        /// <summary>What the agent observed in its last step.</summary>
        public IReadOnlyList<float> GetObservations() => sensor.observations;

        /// <summary>The episode ends after the current step; the next step begins a new one.</summary>
        public void EndEpisode()
        {
            if (!episodeDue)
            {
                episodeDue = true;
                CompletedEpisodes++;
            }
        }

        void OnEnable()
        {
            Initialize();
        }

        /// <summary>One agent step: a new episode if one is due, then observations, the heuristic's actions and the agent's response.</summary>
        void FixedUpdate()
        {
            if (episodeDue)
            {
                episodeDue = false;
                reward = 0f;
                StepCount = 0;
                OnEpisodeBegin();
            }
            sensor = new VectorSensor();
            CollectObservations(sensor);
            var parameters = GetComponent<BehaviorParameters>();
            var actions = parameters == null ? new ActionBuffers(0, 0) : new ActionBuffers(parameters.ContinuousActions, parameters.DiscreteBranches);
            Heuristic(in actions);
            OnActionReceived(actions);
            StepCount++;
            if (MaxStep > 0 && StepCount >= MaxStep)
            {
                EndEpisode();
            }
        }
    }

    public class Academy
    {
        public static Academy Instance { get; } = new Academy();
        public EnvironmentParameters EnvironmentParameters { get; } = new EnvironmentParameters();
    }

    /// <summary>No trainer is connected, so every parameter keeps its default.</summary>
    public class EnvironmentParameters
    {
        public float GetWithDefault(string key, float defaultValue) => defaultValue;
    }
}

namespace Unity.MLAgents.Policies
{
    /// <summary>The agent's action sizes: how many continuous actions, how many discrete branches.</summary>
    public class BehaviorParameters : MonoBehaviour
    {
        public int ContinuousActions;
        public int DiscreteBranches;
    }
}

namespace Unity.MLAgents.Sensors
{
    public class VectorSensor
    {
        internal readonly List<float> observations = new List<float>();

        public void AddObservation(float observation)
        {
            observations.Add(observation);
        }

        public void AddObservation(Vector3 observation)
        {
            observations.Add(observation.x);
            observations.Add(observation.y);
            observations.Add(observation.z);
        }
    }
}

namespace Unity.MLAgents.Actuators
{
    public struct ActionBuffers
    {
        public ActionSegment<float> ContinuousActions { get; }
        public ActionSegment<int> DiscreteActions { get; }

        internal ActionBuffers(int continuousActions, int discreteBranches)
        {
            ContinuousActions = new ActionSegment<float>(new float[continuousActions]);
            DiscreteActions = new ActionSegment<int>(new int[discreteBranches]);
        }
    }

    public struct ActionSegment<T>
    {
        readonly T[] array;

        internal ActionSegment(T[] array)
        {
            this.array = array;
        }

        public T this[int index]
        {
            get => array[index];
            set => array[index] = value;
        }
    }
}
