/*
 * Checks the objects that track the car or animate on their own, and the UI's touch responses.
 * Each test runs the host for a set time, then reads positions, material offsets, vertex colours
 * and label text.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>What follows the car, and the UI's own touches.</summary>
public class SceneryTests
{
    [Fact]
    public void Scenery_CameraFollowsCar_PiecesMoveAhead_WaterScrolls_CoinsSpin()
    {
        Play.Running();
        Transform coinMesh = Play.Get<Coin>(Play.Section(1) + "/Coin1").mesh;
        Vector2 water = Play.Get<Renderer>("Water").sharedMaterial.GetTextureOffset("_MainTex");

        // Moving the car to x=200 and running one second puts the camera between 205 and 215, the
        // first mountain at 400, the first foreground piece at 640, and the sky at the camera's x.
        Car.Instance.transform.position = new Vector3(200f, 2f, 0f);
        Host.Run(1f);

        Assert.InRange(GameCamera.Instance.tr.position.x, 205f, 215f);
        Assert.Equal(400f, Play.Find("Mountain0").transform.position.x);
        Assert.Equal(640f, Play.Find("Foreground0").transform.position.x);
        Assert.Equal(GameCamera.Instance.tr.position.x, Play.Find("Sky").transform.position.x);
        // The water texture offset has advanced and the coin mesh has turned.
        Assert.True(Play.Get<Renderer>("Water").sharedMaterial.GetTextureOffset("_MainTex").x > water.x);
        Assert.NotEqual(0f, coinMesh.localRotation.z);
    }

    [Fact]
    public void UI_FpsCountsFrames_PressedButtonGrowsAndShrinks_GradientColoursPanel()
    {
        Play.Fresh();
        GameObject shopButton = Play.Find("ShopButton");
        // The menu panel's first vertex is black and its second white, the gradient's two ends,
        // and the colours are compared as strings.
        UIVertex[] panel = Play.Get<Image>("Menu").vertices;
        Assert.Equal(new Color32(0, 0, 0, 255).ToString(), panel[0].color.ToString());
        Assert.Equal(new Color32(255, 255, 255, 255).ToString(), panel[1].color.ToString());

        // Pointer down scales the button to 1.1, and pointer up returns it to 1.
        shopButton.GetComponent<IPointerDownHandler>().OnPointerDown(new PointerEventData());
        Assert.Equal(Vector3.one * 1.1f, shopButton.transform.localScale);
        shopButton.GetComponent<IPointerUpHandler>().OnPointerUp(new PointerEventData());
        Assert.Equal(Vector3.one, shopButton.transform.localScale);

        Play.Tap();
        // After 1.1 s of running, the FPS label reads 60.
        Host.Run(1.1f);
        Assert.Equal("60", Play.Text("FPS"));
    }
}
