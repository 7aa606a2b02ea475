using UnityEngine;

// the vehicle takes hits as the jet does
public class Vehicle : JetF16 {
}
