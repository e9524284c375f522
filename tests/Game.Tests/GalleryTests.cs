using System.Collections.Generic;
using System.IO;
using CaltaDex;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class GalleryTests
    {
        private const string Next = "click Canvas/AdventureSceneController/ClickArea; wait 200; ";
        private const string Gallery = "Canvas/CGSceneGalleryController/";
        private const string Visual = Gallery + "CGGalleryController/";
        private const string Page = "CGViewController0/ViewController/Panel/";
        private const string Player = Gallery + "MusicGalleryController/MusicPlayerPanel/";

        [Fact]
        public void WhatPlayShowedIsUnlockedInTheGalleriesAndTheSceneReplaysFromThere()
        {
            using (GameRun game = new GameRun())
            {
                // The hub's "回想" plays replay.snr: \RPSET, bgm_01, the CGs ev_002 and ev_006; then back to the title.
                // This copy's replay.snr also marks ev_graphics01 seen, character 1's last CG ("グラフィック" does).
                string script = Path.Combine(game.CopyAssets(), "StreamingAssets/scripts/replay.snr");
                File.WriteAllText(script, File.ReadAllText(script).Replace("\\CG(PosBg,1,ev_006)", "\\CG(PosBg,1,ev_006)\n\\CGREGISTRATION(ev_graphics01)"));
                // A CG file whose name begins with ev_006 does not keep ev_006 from opening.
                File.Copy(script.Replace("scripts/replay.snr", "gis/ev/ev_006.png"), script.Replace("scripts/replay.snr", "gis/ev/ev_006b.png"));
                string[] screens = GameRun.Screens(game.Play(GameRun.ToTitle + "click Canvas/TitleController/title_btn_start; wait 300; " + Next + Next +
                    "click Canvas/SelectObject/selection#5; wait 200; " + Next + Next +
                    "click Canvas/AdventureSceneController/MessageWindowObject/UIObject/MessageWindowButton/TitleButton; wait 60; " +
                    "click Canvas/TitleButton_Click/YesButton; wait 200; " +
                    "click Canvas/TitleController/title_btn_visual; wait 120; screen; " +
                    "click " + Visual + "CGViewController0/ButtonArrow/gallery_btn_arrowright; wait 5; screen; " +
                    "click " + Visual + Page + "ThumbnailPanel0/BackGround#1; wait 10; screen; " +
                    "click " + Visual + "CGViewVisual/GalleryButton; wait 5; screen; " +
                    "click " + Visual + Page + "ThumbnailPanel1/BackGround#1; wait 10; screen; click " + Visual + "CGViewVisual/GalleryButton; wait 5; " +
                    "click " + Gallery + "CommonSystemPanel/GalleryMode/EventTab; wait 30; " +
                    "click " + Gallery + "SceneGalleryController/" + Page + "ThumbnailPanel0/BackGround; wait 300; screen; " + Next + Next + "screen; " +
                    "click " + Gallery + "CommonSystemPanel/GalleryMode/MusicTab; wait 30; screen; " +
                    "click " + Player + "NextButton; wait 30; screen; click " + Player + "StopButton; wait 10; screen; quit"));

                // Page 1 of four panels: view 1 shows the one of its two CGs that was seen, the unseen views are
                // frames without a thumbnail; an arrow leads to page 2.
                Assert.Contains(Visual + Page + "ThumbnailPanel0/thumbs/ev_002_thumb: sprite= alpha=1", screens[0]);
                Assert.Contains(Visual + Page + "ThumbnailPanel0/NumberText: text=\"1 / 2\"", screens[0]);
                Assert.Contains(Visual + Page + "ThumbnailPanel1/BackGround:", screens[0]);
                Assert.DoesNotContain("ThumbnailPanel1/thumbs", screens[0]);
                Assert.DoesNotContain("ev_001_thumb", screens[0]);
                Assert.Contains("ButtonArrow/gallery_btn_arrowright:", screens[0]);

                // Page 2: ev_006 and the last CG are unlocked; a click shows one full screen, a click goes back to the page.
                Assert.Contains(Visual + Page + "ThumbnailPanel0/thumbs/ev_006_thumb: sprite= alpha=1", screens[1]);
                Assert.Contains("ButtonArrow/gallery_btn_arrowleft:", screens[1]);
                Assert.DoesNotContain("gallery_btn_arrowright", screens[1]);
                Assert.Contains(Visual + "CGViewVisual/CGGallery: sprite= alpha=1", screens[2]);
                Assert.DoesNotContain(Page, screens[2]);
                Assert.DoesNotContain("CGViewVisual/CGGallery", screens[3]);
                Assert.Contains("ThumbnailPanel0/thumbs/ev_006_thumb", screens[3]);
                Assert.Contains(Visual + Page + "ThumbnailPanel1/thumbs/ev_graphics01_thumb: sprite= alpha=1", screens[3]);
                Assert.Contains(Visual + "CGViewVisual/CGGallery: sprite= alpha=1", screens[4]);

                // The event gallery replays the scene from its label; \RPEND brings the gallery back.
                Assert.Contains("gis/ev/ev_002: sprite= alpha=1", screens[5]);
                Assert.Contains("text=\"二人で話した日のことを思い出す。\"", screens[5]);
                Assert.Contains(Gallery + "SceneGalleryController/" + Page + "ThumbnailPanel0/thumbs/ev_006_thumb", screens[6]);
                Assert.DoesNotContain("AdventureSceneController", screens[6]);

                // The music gallery: the heard tracks have their names, the others are "???"; the player plays the
                // next heard one after the title's and stops.
                Assert.Contains("/Text: text=\"01.タイトル\"", screens[7]);
                Assert.Matches("/Text: text=\"[0-9]+\\.日常\"", screens[7]);
                Assert.Contains(".???\"", screens[7]);
                Assert.Contains("clip=bgm_01", screens[8]);
                Assert.Contains(Player + "MusicName: text=\"日常\"", screens[8]);
                Assert.DoesNotContain("clip=bgm_", screens[9]);
                Assert.DoesNotContain("Exception", game.Errors.ToString());

                // Quitting writes UserSaveData, and the next start reads what was seen back from it.
                string output = game.Play(GameRun.ToTitle + "click Canvas/TitleController/title_btn_visual; wait 120; screen");
                Assert.Contains(Visual + Page + "ThumbnailPanel0/thumbs/ev_002_thumb: sprite= alpha=1", output);
            }
        }

        [Fact]
        public void EachViewOfACharacterIsCountedAndAnUnseenViewKeepsOneLockedEntry()
        {
            LoadDatabase db = new GameObject().AddComponent<LoadDatabase>();
            db.LoadGalleryVisualList = new List<GalleryVisualList>();
            db.LoadVisualCount = new List<UiVisualCount>();
            db.LoadVisualList = new[]
            {
                new UiVisualList(2, "b1", "b1_t", 1, 0, false),
                new UiVisualList(1, "a2", "a2_t", 2, 0, true),
                new UiVisualList(1, "a1", "a1_t", 1, 0, false),
                new UiVisualList(1, "a1b", "a1b_t", 1, 1, true),
            };
            db.GetVisualCount();

            // Per character: one (view, images, seen) entry a view, then (-1, views).
            Assert.Equal(new[] { "1 1 2 1", "1 2 1 1", "1 -1 2 0", "2 1 1 0", "2 -1 1 0" },
                db.LoadVisualCount.ConvertAll(c => c.countCharaValue + " " + c.countViewValue + " " + c.countAllValue + " " + c.countViewingValue));
            // Seen CGs are listed; a view with none seen (the last of character 1 here was seen) gets one locked entry.
            Assert.Equal(new[] { "1 a1b 1 1", "1 a2 2 0", "2 1 -1" },
                db.LoadGalleryVisualList.ConvertAll(g => g.galleryCharaValue + (g.galleryViewDefference == -1 ? "" : " " + g.galleryImageName) + " " + g.galleryViewValue + " " + g.galleryViewDefference));
        }
    }
}
