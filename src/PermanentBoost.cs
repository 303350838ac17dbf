/*
 * MonoBehaviour exposing a Setup method that receives a PlayerBuffTemplate.
 */
using UnityEngine;
using com.torvinex.pangolin.config;

public class PermanentBoost : MonoBehaviour
{
    public void Setup(PlayerBuffTemplate template)
    {
    }
}
