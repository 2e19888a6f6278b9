// Part of the player: the "bathroom" scene, the bath (BathroomScript). It is reached from the garden, whose
// _GameSettings, _Task and HF panel live on (DontDestroyOnLoad); the scene holds the kitten, the soap, the
// shower with its water and the soap bar.
using UnityEngine;

namespace Player
{
	public static class Bathroom
	{
		public static void Build()
		{
			GameObject cam = Player.Build.Obj("Main Camera", null, 0f, 1f, -10f, tag: "MainCamera");
			cam.Add<Camera>();
			FadingScript fading = cam.Add<FadingScript>();

			// the invisible plane in front of the kitten on which the soap and the shower slide (ground, layer 8)
			Player.Build.Obj("bath_plane", null, 0f, 0f, -1f, layer: 8).Box(40f, 30f, 0.02f);

			// the kitten in its tub (body, layer 9), the first kitten (reference 0)
			GameObject kitten = Player.Build.Obj("kitten", null, 0f, 0f, 0f, layer: 9);
			kitten.Box(8f, 3f, 1f);
			Animator animator = kitten.Add<Animator>();
			KittenCustomizeScript custo = kitten.Add<KittenCustomizeScript>();
			custo.body = Player.Build.Obj("body", kitten.transform, layer: 9).Add<SkinnedMeshRenderer>();
			custo.eyes = Player.Build.Obj("eyes", kitten.transform, 0f, 1f, -0.5f, layer: 9).Add<MeshRenderer>();
			KittenStatsScript stats = kitten.Add<KittenStatsScript>();

			// a soap mark, left on the kitten by the soap and washed off by the water (layer 15)
			GameObject mark = Runtime.Prefab(Player.Build.Obj("soap_mark", layer: 15));
			mark.Add<SoapScript>();
			mark.Add<SphereCollider>(s => s.radius = 0.2f);

			// the soap (layer 16) and the shower (layer 17), held and moved by the finger
			GameObject soap = Player.Build.Obj("soap", null, -5f, 0f, -1f, layer: 16);
			soap.Box(1.5f, 1f, 0.5f);
			ParticleSystem bubbles = Player.Build.Obj("soap_particles", soap.transform).Add<ParticleSystem>(p => p.loop = true);
			GameObject shower = Player.Build.Obj("shower", null, 5f, 1f, -1f, layer: 17);
			shower.Box(1.5f, 1f, 0.5f);
			AudioSource shower_sound = shower.Add<AudioSource>(a => a.loop = true);

			// the shower's water: reaches the marks within 1.5 of it
			GameObject water = Player.Build.Obj("water_particles", null, 5f, 1f, -1f);
			ParticleSystem water_particles = water.Add<ParticleSystem>(p => { p.loop = true; p.reach = 1.5f; });
			WaterParticlesScript water_script = water.Add<WaterParticlesScript>();
			water_script.kitten_animator = animator;
			water_script.kitten_custo = custo;
			water_script.kittenStats = stats;
			water_script.star = Player.Build.Obj("star", kitten.transform).Add<ParticleSystem>();
			water_script.star_head = Player.Build.Obj("star_head", kitten.transform, 0f, 1.5f).Add<ParticleSystem>();

			// the interface: the soap bar (shown while soaping) and the "clean" banner
			GameObject root = Player.Build.Obj("UI Root", layer: Player.Build.UI);
			Player.Build.UiCamera(root.transform);
			GameObject bar = Player.Build.Obj("progress_bar", root.transform, 0f, 300f, layer: Player.Build.UI, active: false);
			bar.Add<UISlider>();
			ProgressBarScript progress = bar.Add<ProgressBarScript>();
			progress.sprite = Player.Build.Obj("icon", bar.transform, -200f, 0f, layer: Player.Build.UI).Add<UISprite>();
			water_script.tween_clean = Player.Build.Obj("clean", root.transform, 0f, 600f, layer: Player.Build.UI)
				.Add<TweenPosition>(t => { t.from = new Vector3(0f, 600f, 0f); t.to = new Vector3(0f, 200f, 0f); t.duration = 0.5f; t.enabled = false; });

			GameObject go = Player.Build.Obj("Bathroom");
			BathroomScript bath = go.Add<BathroomScript>(b =>
			{
				b.prefab_soap = mark;
				b.soap_3d = soap.transform;
				b.water_3d = shower.transform;
				b.water_particles = water_particles;
				b.water_script = water_script;
				b.soapParticles = bubbles;
				b.soapParticlesFinish = Player.Build.Obj("soap_particles_finish", soap.transform).Add<ParticleSystem>();
				b.progressBarScript = progress;
				b.clip_shower = shower_sound;
				b.fadingScript = fading;
			});
			Player.Build.Btn("button_home", root.transform, -580f, 300f, bath.return_house);
			// every field the bath's scripts use is set above; the kitten's accessory slots stay empty (no item art)
		}
	}
}
