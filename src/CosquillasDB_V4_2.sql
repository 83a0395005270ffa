-- Base de datos del juego: esquema y datos iniciales
CREATE TABLE users (id INTEGER PRIMARY KEY, name TEXT);
CREATE TABLE trucos (id INTEGER PRIMARY KEY, nombre TEXT, modelo TEXT, textura_bn TEXT, textura_color TEXT, avatar TEXT, bloqueado INTEGER);
CREATE TABLE usuarios_trucos (id_usuario INTEGER REFERENCES users(id), id_truco INTEGER REFERENCES trucos(id), PRIMARY KEY (id_usuario, id_truco));
CREATE TABLE mundos (id INTEGER PRIMARY KEY, nombre TEXT, textura TEXT);
CREATE TABLE escenarios (id INTEGER PRIMARY KEY, nombre TEXT, descripcion TEXT, sprite TEXT, sprite_bloqueado TEXT, id_mundo INTEGER REFERENCES mundos(id), bloqueado INTEGER, textura_fondo TEXT, textura_suelo TEXT);
CREATE TABLE caras (id INTEGER PRIMARY KEY, ruta TEXT, positiva INTEGER);
CREATE TABLE voces (id INTEGER PRIMARY KEY, nombre TEXT);
CREATE TABLE audios (id INTEGER PRIMARY KEY, id_voz INTEGER REFERENCES voces(id), ruta TEXT, positivo INTEGER, verbal INTEGER);

INSERT INTO users VALUES (1, 'Jugador');

INSERT INTO trucos VALUES
(1, 'Bola', 'Models/Sphere_First20', 'Textures/Trucos/Sphere_First20_BnW', 'Textures/Trucos/Sphere_First20_Color', 'Textures/Avatares/Sphere_First20_Avatar', 0),
(2, 'Cubo', 'Models/Cubo', 'Textures/Trucos/Cubo_BnW', 'Textures/Trucos/Cubo_Color', 'Textures/Avatares/Cubo_Avatar', 0),
(3, 'Cilindro', 'Models/Cilindro', 'Textures/Trucos/Cilindro_BnW', 'Textures/Trucos/Cilindro_Color', 'Textures/Avatares/Cilindro_Avatar', 0),
(4, 'Capsula', 'Models/Capsula', 'Textures/Trucos/Capsula_BnW', 'Textures/Trucos/Capsula_Color', 'Textures/Avatares/Capsula_Avatar', 1);

INSERT INTO usuarios_trucos VALUES (1, 1), (1, 2), (1, 3);

INSERT INTO mundos VALUES
(1, 'Bosque', 'Textures/Mundos/Mundo1'),
(2, 'Playa', 'Textures/Mundos/Mundo2');

INSERT INTO escenarios VALUES
(1, 'Nivel 1', 'El claro del bosque', 'Textures/Niveles/Nivel1', 'Textures/Niveles/Nivel1_Bloqueado', 1, 0, 'Textures/Escenarios/Fondo1', 'Textures/Escenarios/Suelo1'),
(2, 'Nivel 2', 'El rio', 'Textures/Niveles/Nivel2', 'Textures/Niveles/Nivel2_Bloqueado', 1, 1, 'Textures/Escenarios/Fondo2', 'Textures/Escenarios/Suelo2'),
(3, 'Nivel 3', 'La cueva', 'Textures/Niveles/Nivel3', 'Textures/Niveles/Nivel3_Bloqueado', 1, 1, 'Textures/Escenarios/Fondo3', 'Textures/Escenarios/Suelo3'),
(4, 'Nivel 4', 'La orilla', 'Textures/Niveles/Nivel4', 'Textures/Niveles/Nivel4_Bloqueado', 2, 1, 'Textures/Escenarios/Fondo4', 'Textures/Escenarios/Suelo4'),
(5, 'Nivel 5', 'Las dunas', 'Textures/Niveles/Nivel5', 'Textures/Niveles/Nivel5_Bloqueado', 2, 1, 'Textures/Escenarios/Fondo5', 'Textures/Escenarios/Suelo5'),
(6, 'Nivel 6', 'El faro', 'Textures/Niveles/Nivel6', 'Textures/Niveles/Nivel6_Bloqueado', 2, 1, 'Textures/Escenarios/Fondo6', 'Textures/Escenarios/Suelo6');

INSERT INTO caras VALUES
(1, 'Textures/Caras/Cara_Positiva_01', 1),
(2, 'Textures/Caras/Cara_Positiva_02', 1),
(3, 'Textures/Caras/Cara_Negativa_01', 0),
(4, 'Textures/Caras/Cara_Negativa_02', 0);

INSERT INTO voces VALUES (1, 'Voz 1'), (2, 'Voz 2');

INSERT INTO audios VALUES
(1, 1, 'Audio/Verbal/Voz1_Pos_01', 1, 1),
(2, 1, 'Audio/Verbal/Voz1_Neg_01', 0, 1),
(3, 1, 'Audio/NonVerbal/Voz1_Pos_01', 1, 0),
(4, 1, 'Audio/NonVerbal/Voz1_Neg_01', 0, 0),
(5, 2, 'Audio/Verbal/Voz2_Pos_01', 1, 1),
(6, 2, 'Audio/Verbal/Voz2_Neg_01', 0, 1),
(7, 2, 'Audio/NonVerbal/Voz2_Pos_01', 1, 0),
(8, 2, 'Audio/NonVerbal/Voz2_Neg_01', 0, 0);
