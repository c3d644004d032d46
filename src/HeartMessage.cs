/*
 * Sends HeartCTOS heartbeat packets to Player.Ip. Awake publishes the component as the static
 * Instance, Start schedules SliderTimes to run every 60 seconds after a first 60-second delay,
 * StopTimes cancels that schedule, and TGP sends one heartbeat at once.
 */
using UnityEngine;
public class HeartMessage : MonoBehaviour
{
    public static HeartMessage Instance;
    private void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        StartTimers();
    }
    public void StartTimers()
    {
        // Each call adds another repeating schedule; CancelInvoke by name stops all of them.
        InvokeRepeating("SliderTimes", 60, 60);
    }
    private void SliderTimes()
    {
        HeartCTOS ctos = new HeartCTOS();
        LinkWriteOnlyPacket.writePacket(Player.Ip,ctos.getWriteData());
    }
    public void StopTimes()
    {
        CancelInvoke("SliderTimes");
    }

    public void TGP()
    {
        HeartCTOS ctos = new HeartCTOS();
        LinkWriteOnlyPacket.writePacket(Player.Ip, ctos.getWriteData());
    }
    private void Slider()
    {
        HeartCTOS ctos = new HeartCTOS();
        LinkWriteOnlyPacket.writePacket(Player.Ip,ctos.getWriteData());
    }
}
