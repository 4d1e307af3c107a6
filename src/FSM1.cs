/// <summary>Animator "State" numbers of the carried-item hand-over.</summary>
public enum FSM1 { Stunned = 22, Pickup = 23 }
