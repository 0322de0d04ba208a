-- Central database of the panel: only the tables and columns that the panel's SQL reads.
CREATE DATABASE IF NOT EXISTS app CHARACTER SET utf8mb4;
USE app;

CREATE TABLE IF NOT EXISTS pessoas (
    id INT AUTO_INCREMENT PRIMARY KEY,
    nome VARCHAR(255) NOT NULL
);

CREATE TABLE IF NOT EXISTS atendimento (
    id INT AUTO_INCREMENT PRIMARY KEY,
    codigoPessoa INT NOT NULL,
    FOREIGN KEY (codigoPessoa) REFERENCES pessoas (id)
);

CREATE TABLE IF NOT EXISTS impressao_unidade (
    id INT PRIMARY KEY,
    nomeEmpresa VARCHAR(255) NOT NULL,
    header VARCHAR(255) NOT NULL
);

-- chamando holds the text 'true' or 'false'; codigoPrioridade 1, 2 or 3 (NOR, MED, PRI).
CREATE TABLE IF NOT EXISTS painel (
    id INT AUTO_INCREMENT PRIMARY KEY,
    codigoAtendimento INT NOT NULL,
    codigoUnidade INT NOT NULL,
    codigoPrioridade INT NOT NULL DEFAULT 1,
    codigoStatus INT NOT NULL DEFAULT 2,
    senha INT NOT NULL,
    mensagem VARCHAR(255) NULL,
    sala VARCHAR(255) NULL,
    chamando VARCHAR(5) NOT NULL DEFAULT 'false',
    `start` DATETIME NULL,
    `end` DATETIME NULL,
    created_at DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    FOREIGN KEY (codigoAtendimento) REFERENCES atendimento (id)
);
