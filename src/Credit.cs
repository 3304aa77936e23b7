/*
 * Builds a stacked block of credit text: assigning Data sets the title, clones the person template
 * for each name beneath the previous line, and records them all in Lines, whose renderer bounds
 * Bounds unions.
 */
using UnityEngine;
using System.Collections.Generic;
public class Credit : MonoBehaviour {
	public exSpriteFont title;
	public exSpriteFont person;
	public float lineSpacing;
	exSpriteFont[] people;
	CreditData data;
	public CreditData Data {
		set {
			if (Lines == null) {
				Lines = new List<exSpriteFont>();
			} else {
				// Old clones are destroyed, while the title object is reused.
				foreach (exSpriteFont p in people) {
					Destroy(p.gameObject);
				}
				Lines.Clear();
			}
			data = value;
			title.text = data.title;
			people = new exSpriteFont[data.people.Length];
			Lines.Add(title);
			title.ForceUpdateMesh(title.meshFilter.sharedMesh);
			for (int i = 0; i < data.people.Length; i++) {
				people[i] = Instantiate(person) as exSpriteFont;
				people[i].text = data.people[i];
				people[i].ForceUpdateMesh(people[i].meshFilter.sharedMesh);
				people[i].transform.position = Lines[i].transform.position + (Lines[i].renderer.bounds.extents.y + people[i].renderer.bounds.extents.y + lineSpacing) * -Vector3.up;
				Lines.Add(people[i]);
			}
		}
		get {
			return data;
		}
	}
	public List<exSpriteFont> Lines { get; private set; }
	public Bounds Bounds {
		get {
			Bounds b = new Bounds();
			if (Lines.Count > 0) {
				// Starting from the first line keeps the default box at the origin out of the
				// union.
				b = Lines[0].renderer.bounds;
			}
			for (int i = 1; i < Lines.Count; i++) {
				b.Encapsulate(Lines[i].renderer.bounds);
			}
			return b;
		}
	}
}
public class CreditData {
	public CreditData (string title, string[] people) {
		this.title = title;
		this.people = people;
	}
	public string title;
	public string[] people;
}
